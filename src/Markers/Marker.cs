/*
 * Builds and caches a WPF Image control that stands for a timeline marker, choosing its bitmap
 * from the marker type. GetMarkerToolbar sets a tooltip by type and then calls SetImage, which
 * creates the control once, wires click and hover handlers, sizes it from the bitmap and attaches
 * the tooltip. The three bitmaps are loaded lazily from the resource manager and kept per
 * instance. Dispose detaches the handlers and bindings from the cached control and drops it
 * together with the bitmaps.
 */
using System;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows;

using JalvaDor.Framework;


namespace JalvaDor.Markers
{
    /// <summary>
    /// This calls provides additional functionality to the basic marker
    /// </summary>
    public class Marker : MarkerBase, IDisposableComponent
    {

        /// <summary>
        /// Backing field for Date; the property neither checks nor converts the value.
        /// </summary>
        private DateTime date;
        private BitmapSource _delayClockImage;
        private BitmapSource _seqImage;

        #region Properties
        public bool Visible { get; set; }

        public double PixelX { get; set; }

        public double PixelY { get; set; }

        public System.Windows.Controls.Image ImageDrawing { get; set; }

        public object ToolTipContent { get; set; }

        public DateTime Date
        {
            get { return date; }
            set { date = value; }
        }

        public string Text { get; set; }

        public MarkerTypeEnum Type { get; set; }



        /// <summary>
        /// Loaded from the resource manager on first read and cached; the cast yields null if the
        /// resource is not a BitmapSource, and the next read then loads it again.
        /// </summary>
        public BitmapSource EventImage
        {
            get
            {
                if (_eventImage == null)
                {
                    _eventImage = JalvaDor.Resources.BroadcastResourceManager.GetImageResource(JalvaDor.Resources.SkindatConstants.EventMarker) as BitmapSource;
                }
                return _eventImage;
            }
        }

        public BitmapSource SequentialImage
        {
            get
            {
                if (this._seqImage == null)
                {
                    this._seqImage = JalvaDor.Resources.BroadcastResourceManager.GetImageResource(JalvaDor.Resources.SkindatConstants.SequentialMarker) as BitmapSource; ;
                }
                return _seqImage;
            }
        }

        /// <summary>
        /// Same lazy caching as EventImage; used for DelayTime markers.
        /// </summary>
        public BitmapSource DelayClockImage
        {
            get
            {
                if (_delayClockImage == null)
                {
                    _delayClockImage = JalvaDor.Resources.BroadcastResourceManager.GetImageResource(JalvaDor.Resources.SkindatConstants.DelayClock) as BitmapSource;

                }
                return _delayClockImage;
            }

        }

        /// <summary>
        /// Set only by Dispose, which makes a second Dispose call return at once.
        /// </summary>
        public bool Disposed
        {
            get;
            private set;
        }

        #endregion

        /// <summary>
        /// The Event is Raised when <seealso cref="EventImage"/> or <seealso cref="SequentialImage"/> is Clicked
        /// </summary>
        public new event MouseButtonEventHandler MouseClick;


        /// <summary>
        /// Marker Object
        /// </summary>
        public Marker()
        {
            // Only this constructor makes the marker visible by default; the other sets Visible
            // from its argument, and SetImage builds nothing while Visible is false.
            this.Visible = true;
        }

        public Marker(double pixelX, double pixelY, bool visible, object toolTipContent)
        {
            this.PixelX = pixelX;
            this.PixelY = pixelY;
            this.Visible = visible;
            this.ToolTipContent = toolTipContent;
        }

        #region Functions
        /// <summary>
        /// Returns an Image Control with the corresponding Marker BitmapSource to be used as Marker ToolBar
        /// </summary>
        /// <param name="marker"></param>
        /// <returns></returns>
        public Image GetMarkerToolbar(Marker marker)
        {
            // Only Events and Sequentials get a tooltip text; for other types ToolTipContent keeps
            // whatever it held before.
            switch (marker.Type)
            {
                case MarkerTypeEnum.Events:
                    this.ToolTipContent = CultureResource.TOOLTIP_EVENT;
                    break;
                case MarkerTypeEnum.Sequentials:
                    this.ToolTipContent = CultureResource.TOOLTIP_SEQUENTIAL_EVENT;
                    break;
            }
            // Passing true keeps this instance's own MouseClick rather than copying the one from
            // the given marker.
            this.SetImage(true, marker);
            // Null if the marker is hidden or its type has no bitmap; if a control was already
            // built, that cached control is returned unchanged.
            return this.ImageDrawing;
        }

        public void SetImage(bool isToolBar, Marker marker)
        {
            // The control is built at most once; later calls do nothing until Dispose clears
            // ImageDrawing.
            if (ImageDrawing == null && Visible)
            {
                // Outside the toolbar the marker's handler replaces this instance's own, so the
                // click goes wherever the given marker routes it.
                if (!isToolBar)
                    MouseClick = marker.MouseClick;
                System.Windows.Controls.Image image = new System.Windows.Controls.Image();
                BitmapSource imageSource = GetImageSource(marker.Type);
                // Facts, and any type with no case in GetImageSource, yield null, so no control is
                // made.
                if (imageSource is BitmapSource)
                {

                    image.Source = imageSource;
                    // At most one click handler is attached, preferring this instance's own over
                    // the given marker's.
                    if (this.MouseClick != null)
                    {
                        image.MouseLeftButtonDown += MouseClick;
                    }
                    else if (marker != null && marker.MouseClick != null)
                    {
                        image.MouseLeftButtonDown += marker.MouseClick;
                    }
                    // The marker travels with the control under the key "Marker", so code holding
                    // only the Image can reach it.
                    image.Resources.Add("Marker", marker);
                    this.ImageDrawing = image;
                    // The hand cursor on hover is shown only when the marker has a click handler
                    // to act on.
                    if (marker.MouseClick != null)
                    {
                        this.SetMouseImageEvents();
                    }
                    // One unit is added to each side, e.g. a 16 by 16 bitmap gives a 17 by 17
                    // control.
                    this.ImageDrawing.Width = imageSource.Width + 1;
                    this.ImageDrawing.Height = imageSource.Height + 1;
                    this.SetToolTip();

                }
            }
        }


        public void Dispose()
        {
            // Repeated calls are harmless because of this check.
            if (Disposed) return;
            // Clearing the caches means the image getters would load the bitmaps again if read
            // after disposal.
            _eventImage = null;
            _seqImage = null;
            _delayClockImage = null;
            if (ImageDrawing != null)
            {
                // Removes every handler for these events, including ones added by other code, so
                // the control no longer refers back to listeners.
                InternalUtils.RemoveAllHandlers(ImageDrawing, Image.MouseLeaveEvent);
                InternalUtils.RemoveAllHandlers(ImageDrawing, Image.MouseEnterEvent);
                InternalUtils.RemoveAllHandlers(ImageDrawing, Image.MouseLeftButtonDownEvent);
                BindingOperations.ClearAllBindings(ImageDrawing);
                ImageDrawing = null;
            }
            Disposed = true;
        }

        #endregion

        #region Private Functions
        /// <summary>
        /// Get the corresponding Marker image according to its type
        /// </summary>
        /// <param name="markerType"></param>
        /// <returns></returns>
        private BitmapSource GetImageSource(MarkerTypeEnum markerType)
        {
            // Stays null for Facts and for any value not listed.
            object bitmap = null;
            switch (markerType)
            {
                case MarkerTypeEnum.Events:
                    bitmap = this.EventImage;
                    break;
                case MarkerTypeEnum.Sequentials:
                    bitmap = this.SequentialImage;
                    break;
                case MarkerTypeEnum.Facts:
                    break;
                case MarkerTypeEnum.DelayTime:
                    bitmap = this.DelayClockImage;
                    break;
            }
            return (BitmapSource)bitmap;
        }

        /// <summary>
        /// set a private event enter/leave for the image Control
        /// </summary>
        private void SetMouseImageEvents()
        {
            // Each pair removes and then adds the handler, so calling this more than once leaves a
            // single subscription.
            if (this.ImageDrawing == null) return;
            this.ImageDrawing.MouseLeave -= new MouseEventHandler(ImageDrawing_MouseLeave);
            this.ImageDrawing.MouseLeave += new MouseEventHandler(ImageDrawing_MouseLeave);
            this.ImageDrawing.MouseEnter -= new MouseEventHandler(ImageDrawing_MouseEnter);
            this.ImageDrawing.MouseEnter += new MouseEventHandler(ImageDrawing_MouseEnter);
        }
        #endregion

        #region Event-Methods

        void ImageDrawing_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // OverrideCursor applies to the whole application, so leaving the image has to clear it.
            Mouse.OverrideCursor = null;
        }

        void ImageDrawing_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Sets the hand cursor for the whole application until MouseLeave resets it.
            Mouse.OverrideCursor = System.Windows.Input.Cursors.Hand;
        }

        #endregion

        /// <summary>
        /// A tooltip is shown only when the content is not null and its text is not empty;
        /// otherwise any old tooltip is removed.
        /// </summary>
        private void SetToolTip()
        {
            if (this.ImageDrawing == null) return;
            // The else lines pair with the nearest if, so empty text and null content both clear
            // the tooltip.
            if (this.ToolTipContent != null)
                if (this.ToolTipContent.ToString() != string.Empty)
                    this.ImageDrawing.ToolTip = new ToolTip { Content = this.ToolTipContent };
                else
                    this.ImageDrawing.ToolTip = null;
            else
                this.ImageDrawing.ToolTip = null;
        }
    }
}
