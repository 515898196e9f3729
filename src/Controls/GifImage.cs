/*
 * Plays an animated GIF inside a WPF Image by decoding its frames and animating an integer
 * FrameIndex dependency property. Each FrameIndex change swaps Source to that decoded frame.
 * Setting GifSource builds the decoder, shows frame 0 and starts a forever-repeating
 * Int32Animation across all frame indexes. Changing AnimationMilliSecondsSpeed reloads the current
 * source, so the new duration takes effect.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;

namespace JalvaDor.Controls
{
    public class GifImage : Image
    {
        /// <summary>
        /// Defaults to frame 0, and every change, including each animation tick, is routed through
        /// ChangingFrameIndex.
        /// </summary>
        public static readonly DependencyProperty FrameIndexProperty = DependencyProperty.Register("FrameIndex", typeof(int), typeof(GifImage), new UIPropertyMetadata(0, new PropertyChangedCallback(ChangingFrameIndex)));
        public static readonly DependencyProperty GifSourceProperty = DependencyProperty.Register("GifSource", typeof(string), typeof(GifImage), new UIPropertyMetadata(string.Empty, new PropertyChangedCallback(GifSourceChanged)));
        /// <summary>
        /// The default of 1000 is the duration in milliseconds of one full pass over all frames,
        /// not the time per frame.
        /// </summary>
        public static readonly DependencyProperty AnimationMilliSecondsSpeedProperty = DependencyProperty.Register("AnimationMilliSecondsSpeed", typeof(int), typeof(GifImage), new UIPropertyMetadata(1000, new PropertyChangedCallback(ChangingAnimationMilliSecondsSpeed)));

        private Int32Animation animation;
        private GifBitmapDecoder _decoder;

        public int FrameIndex
        {
            get
            {
                return (int)GetValue(FrameIndexProperty);
            }
            set
            {
                SetValue(FrameIndexProperty, value);
            }
        }

        public int AnimationMilliSecondsSpeed
        {
            get
            {
                return (int)GetValue(AnimationMilliSecondsSpeedProperty);
            }
            set
            {
                SetValue(AnimationMilliSecondsSpeedProperty, value);
            }
        }

        public string GifSource
        {
            get
            {
                return (string)GetValue(GifSourceProperty);
            }
            set
            {
                SetValue(GifSourceProperty, value);
            }
        }

        private static void ChangingFrameIndex(DependencyObject obj, DependencyPropertyChangedEventArgs ev)
        {
            var gifImage = obj as GifImage;
            gifImage.ChangeFrameIndex((int)ev.NewValue);
        }

        private static void ChangingAnimationMilliSecondsSpeed(DependencyObject obj, DependencyPropertyChangedEventArgs ev)
        {
            var gifImage = obj as GifImage;
            gifImage.AnimationMilliSecondsSpeed = (int)ev.NewValue;

            // Reloading the current source rebuilds the animation, which is the only way a new
            // duration reaches a running animation.
            gifImage.GifSourceChanged(gifImage.GifSource);
        }

        public GifImage() : base() { }

        private void ChangeFrameIndex(int index)
        {
            if (Visibility == System.Windows.Visibility.Visible)
            {
                // While the control is not Visible, index changes are ignored and the last shown
                // frame stays in Source.
                Source = _decoder.Frames[index];
            }
        }

        /// <summary>
        /// If you change the gif source using binding then the image resource should released and garbage collector should work.
        /// </summary>
        private static void GifSourceChanged(DependencyObject obj, DependencyPropertyChangedEventArgs ev)
        {
            var gifImage = obj as GifImage;
            // string.Format turns a null new value into an empty string, so clearing the source
            // hits the early return below.
            gifImage.GifSourceChanged(string.Format("{0}", ev.NewValue));
        }

        private void GifSourceChanged(string newSource)
        {
            // A null or empty source leaves the existing decoder and animation running.
            if (string.IsNullOrEmpty(newSource)) return;
            if (animation != null)
            {
                // Passing null detaches the previous animation from FrameIndex before a new
                // decoder is built.
                BeginAnimation(FrameIndexProperty, null);
            }
            _decoder = new GifBitmapDecoder(new Uri(newSource), BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.Default);
            Source = _decoder.Frames[0];
            int frameCount = _decoder.Frames.Count;
            // With 10 frames and 1000 ms, FrameIndex runs from 0 to 9 over one second, then
            // repeats.
            animation = new Int32Animation(0, frameCount - 1, new Duration(new TimeSpan(0, 0, 0, 0, AnimationMilliSecondsSpeed)));
            animation.RepeatBehavior = RepeatBehavior.Forever;
            BeginAnimation(FrameIndexProperty, animation);
        }
    }
}
