/*
 * Builds an animated GIF in memory byte by byte and turns it into a TrayAnimation. It checks that
 * SdxNotifyIcon puts each of the three frames on its inner NotifyIcon while the animation runs,
 * and that stopping restores the icon that was set first. The inner icon is read through
 * reflection, and Application.DoEvents lets the animation's timer run during the polling loop.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Obrabex.Sdx.Controls;
using Xunit;

namespace Obrabex.Sdx.Controls.Tests
{
    public class TrayAnimationTests
    {
        /// <summary>
        /// Writes a GIF of three 16x16 frames (red, green, blue) with the animation extension.
        /// </summary>
        private static Image MakeAnimatedGif()
        {
            var ms = new MemoryStream();
            var w = new BinaryWriter(ms);
            w.Write(new[] { (byte)'G', (byte)'I', (byte)'F', (byte)'8', (byte)'9', (byte)'a' });
            w.Write((short)16); w.Write((short)16);
            w.Write(new byte[] { 0xF1, 0, 0 });
            w.Write(new byte[] { 255, 0, 0, 0, 255, 0, 0, 0, 255, 0, 0, 0 });
            w.Write(new byte[] { 0x21, 0xFF, 11 });
            w.Write(System.Text.Encoding.ASCII.GetBytes("NETSCAPE2.0"));
            w.Write(new byte[] { 3, 1, 0, 0, 0 });
            for (byte colour = 0; colour < 3; colour++)
            {
                w.Write(new byte[] { 0x21, 0xF9, 4, 0, 10, 0, 0, 0 });
                w.Write((byte)0x2C); w.Write((short)0); w.Write((short)0); w.Write((short)16); w.Write((short)16); w.Write((byte)0);
                // LZW with minimum code size 2: clear, then the colour index for all 256 pixels
                // as literal codes (3 bits each), with a clear every few codes to keep the width.
                var codes = new List<int>();
                // Each frame has 256 literals, 128 clears (one before each even index) and one
                // closing code, which makes 385 codes.
                for (int i = 0; i < 256; i++) { if (i % 2 == 0) codes.Add(4); codes.Add(colour); }
                codes.Add(5);
                var bits = new List<byte>();
                int acc = 0, n = 0;
                // Codes are packed least significant bit first, three bits each, and a full byte
                // is moved out whenever eight bits are collected. 385 × 3 = 1155 bits gives 144
                // full bytes in the loop.
                foreach (var c in codes) { acc |= c << n; n += 3; while (n >= 8) { bits.Add((byte)acc); acc >>= 8; n -= 8; } }
                // The 3 leftover bits of the example are flushed as a final byte, which makes 145
                // bytes.
                if (n > 0) bits.Add((byte)acc);
                w.Write((byte)2);
                // The data goes out in sub-blocks of at most 255 bytes, each with a length prefix.
                // The 145 bytes fit in one sub-block, followed by the zero terminator.
                for (int i = 0; i < bits.Count; i += 255)
                {
                    int len = Math.Min(255, bits.Count - i);
                    w.Write((byte)len); w.Write(bits.GetRange(i, len).ToArray());
                }
                w.Write((byte)0);
            }
            w.Write((byte)0x3B);
            ms.Position = 0;
            // The stream is left open because an Image loaded with FromStream needs its stream for
            // as long as the image is used.
            return Image.FromStream(ms);
        }

        [Fact]
        public void AnimationCyclesFramesOnTheTrayIconUntilStopped()
        {
            var animation = TrayAnimation.FromAnimatedGif(MakeAnimatedGif());
            Assert.Equal(3, animation.Frames.Images.Count);
            // At 50 frames per second a frame lasts 20 ms, so all three colours should appear well
            // within the three-second loop.
            animation.FramesPerSecond = 50;
            var tray = new SdxNotifyIcon { Icon = SystemIcons.Application, Text = "Tray", ContextMenu = new SdxContextMenu() };
            var notify = typeof(SdxNotifyIcon).GetField("_notifyIcon", BindingFlags.NonPublic | BindingFlags.Instance);

            tray.StartAnimation(animation);
            Assert.True(animation.IsRunning);
            var seen = new HashSet<Color>();
            var until = DateTime.Now.AddSeconds(3);
            while (seen.Count < 3 && DateTime.Now < until)
            {
                // The centre pixel of the current tray icon tells which frame is showing. The
                // temporary bitmap is disposed on each pass.
                using (var bmp = ((NotifyIcon)notify.GetValue(tray)).Icon.ToBitmap())
                    seen.Add(bmp.GetPixel(8, 8));
                Application.DoEvents();
                Thread.Sleep(5);
            }
            Assert.Equal(3, seen.Count);

            tray.StopAnimation();
            Assert.False(animation.IsRunning);
            // After stopping, the tray shows the same icon instance that was set before the
            // animation started.
            Assert.Same(SystemIcons.Application, ((NotifyIcon)notify.GetValue(tray)).Icon);
            tray.Dispose();
        }
    }
}
