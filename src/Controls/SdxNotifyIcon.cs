using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Obrabex.Sdx.Controls
{
    /// <summary>
    /// A system tray icon with its text, visibility and an <see cref="SdxContextMenu"/>, that can
    /// play a <see cref="TrayAnimation"/>: the animation's frames are shown in turn as the tray
    /// icon at its FramesPerSecond until it is stopped, and the icon is then put back. The tray
    /// icon itself is only made when it is first needed, so a new SdxNotifyIcon costs nothing.
    /// </summary>
    public class SdxNotifyIcon : Component
    {
        private NotifyIcon _notifyIcon;
        private Icon _icon;
        private string _text = string.Empty;
        private bool _visible;
        private SdxContextMenu _contextMenu;

        private readonly Timer _frameTimer = new Timer();
        private TrayAnimation _animation;
        private Icon[] _frameIcons = new Icon[0];
        private int _frame;

        public SdxNotifyIcon()
        {
            _frameTimer.Tick += OnFrameTick;
        }

        /// <summary>
        /// The icon shown when no animation runs.
        /// </summary>
        public Icon Icon
        {
            get { return _icon; }
            set
            {
                _icon = value;
                if (_animation == null && _notifyIcon != null)
                    _notifyIcon.Icon = value;
            }
        }

        public string Text
        {
            get { return _text; }
            set
            {
                _text = value ?? string.Empty;
                if (_notifyIcon != null)
                    _notifyIcon.Text = _text;
            }
        }

        public bool Visible
        {
            get { return _visible; }
            set
            {
                _visible = value;
                if (value || _notifyIcon != null)
                    TrayIcon.Visible = value;
            }
        }

        public SdxContextMenu ContextMenu
        {
            get { return _contextMenu; }
            set
            {
                _contextMenu = value;
                if (_notifyIcon != null)
                    _notifyIcon.ContextMenuStrip = value;
            }
        }

        private NotifyIcon TrayIcon
        {
            get
            {
                if (_notifyIcon == null)
                {
                    _notifyIcon = new NotifyIcon
                    {
                        Icon = _icon,
                        Text = _text,
                        ContextMenuStrip = _contextMenu
                    };
                }
                return _notifyIcon;
            }
        }

        /// <summary>
        /// Plays the animation's frames as the tray icon, stopping any animation already playing.
        /// </summary>
        public void StartAnimation(TrayAnimation animation)
        {
            if (animation == null)
                throw new ArgumentNullException("animation");
            StopAnimation();

            var frames = animation.Images;
            _frameIcons = new Icon[frames.Length];
            for (int i = 0; i < frames.Length; i++)
            {
                _frameIcons[i] = Icon.FromHandle(frames[i].GetHicon());
                frames[i].Dispose();
            }
            if (_frameIcons.Length == 0)
                return;

            _animation = animation;
            animation.Parent = this;
            animation.IsRunning = true;
            _frame = 0;
            TrayIcon.Icon = _frameIcons[0];
            _frameTimer.Interval = Math.Max(1, 1000 / Math.Max(1, animation.FramesPerSecond));
            _frameTimer.Start();
        }

        /// <summary>
        /// Stops the animation that is playing and puts the icon back.
        /// </summary>
        public void StopAnimation()
        {
            _frameTimer.Stop();
            if (_animation != null)
            {
                _animation.IsRunning = false;
                _animation = null;
            }
            if (_notifyIcon != null)
                _notifyIcon.Icon = _icon;
            foreach (var icon in _frameIcons)
                icon.Dispose();
            _frameIcons = new Icon[0];
        }

        private void OnFrameTick(object sender, EventArgs e)
        {
            if (_frameIcons.Length == 0)
                return;
            _frame = (_frame + 1) % _frameIcons.Length;
            TrayIcon.Icon = _frameIcons[_frame];
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                StopAnimation();
                _frameTimer.Dispose();
                if (_notifyIcon != null)
                    _notifyIcon.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
