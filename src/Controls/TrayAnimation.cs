using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Obrabex.Sdx.Controls
{
    #region "sdx" controls
    /// <summary>
    /// Custom implementation of a ContextMenuStrip which is used with the SdxNotifyIcon class
    /// </summary>
    public class SdxContextMenu : ContextMenuStrip
    {
        #region Public Methods and Constructors
        /// <summary>
        /// Default constructor.
        /// </summary>
        public SdxContextMenu()
        {
        }
        #endregion
    }

    /// <summary>
    /// An object for running system tray animations which is used in conjunction with the SdxNotifyIcon object
    /// </summary>
    public class TrayAnimation : IDisposable
    {
        /// <summary>
        /// Static method to build an animation object from an animated .gif image. This method
        /// extracts the frames of the gif image and adds them to the Frames object.
        /// </summary>
        /// <param name="gifImage">An animated gif image</param>
        /// <returns>A TrayAnimation object</returns>
        public static TrayAnimation FromAnimatedGif(Image gifImage)
        {
            TrayAnimation ta = new TrayAnimation();
            // Only the first frame dimension of the image is read; for a GIF this is the time
            // dimension, so count is the number of animation frames.
            FrameDimension dimension = new FrameDimension(gifImage.FrameDimensionsList[0]);
            int count = gifImage.GetFrameCount(dimension);
            for (int i = 0; i < count; i++)
            {
                // SelectActiveFrame changes the source image's current frame, so the loop leaves
                // gifImage on its last frame and the caller's image is altered.
                gifImage.SelectActiveFrame(dimension, i);
                // Each frame is copied after selecting it, so every entry holds that frame's
                // pixels rather than another reference to the same changing image (under Mono a
                // Clone starts again at the first frame).
                ta.Frames.Images.Add(new Bitmap(gifImage));
            }
            return ta;
        }
        #region "sdx" properties

        private readonly ImageList _frames = new ImageList();
        private SdxNotifyIcon _parent = new SdxNotifyIcon();
        internal SdxNotifyIcon Parent
        {
            get
            {
                return _parent;
            }
            set
            {
                _parent = value;
            }
        }

        private bool _running;
        /// <summary>
        /// boolean value whether or not this animation is currently being run
        /// </summary>
        public bool IsRunning
        {
            get { return _running; }
            internal set { _running = value; }
        }

        /// <summary>
        /// The ImageList of frames which represents this animation
        /// </summary>
        public ImageList Frames
        {
            get { return _frames; }
        }

        /// <summary>
        /// An array of frames which represents this animation
        /// </summary>
        public Bitmap[] Images
        {
            get 
            {
                var bmps = new List<Bitmap>();
                // Each frame is cast to Bitmap, so this property throws if the list yields an
                // image of another type.
                foreach (Bitmap b in Frames.Images)
                {
                    // A fresh clone is returned on every read, so the caller owns these bitmaps
                    // and must dispose them; disposing the animation does not release them.
                    bmps.Add((Bitmap)b.Clone());
                }
                return bmps.ToArray();
            }
        }

        private int _fps = 20;
        /// <summary>
        /// The number of times the animation's Frames refreshes per second.
        /// </summary>
        public int FramesPerSecond
        {
            get { return _fps; }
            set
            {
                // The value is stored without a range check, so zero or negative rates are
                // accepted as they are.
                if (_fps != value)
                {
                    _fps = value;                    
                }
            }
        }

        #region Implementation of IDisposable
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private bool _disposed;
        private object _lock = new object();

        private void Dispose(bool disposing)
        {
            // Repeated Dispose calls are ignored after the first, so the ImageList is disposed
            // only once.
            if (_disposed) return;

            if (disposing)
            {
                _frames.Dispose();
            }

            _disposed = true;
        }
        #endregion

        #endregion
    }
    #endregion
}
