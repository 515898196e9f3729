/*
 * Defines a base drawing line with start, end and position points plus a price, each held in a
 * plain backing field. It also offers a property-change event that derived classes raise through
 * OnPropertyChanged. The setters only store the value, so a notification happens only where
 * OnPropertyChanged is called.
 */
using System.ComponentModel;
using System.Windows;
using System.Xml.Serialization;

namespace JalvaDor.PaintObjects
{
    [XmlRoot(Namespace = "Paint.GeometryLine")]
    public class GeometryLine : INotifyPropertyChanged
    {
        /// <summary>
        /// Start point.
        /// </summary>
        public Point Start
        {
            get
            {
                return this.start;
            }
            set
            {
                this.start = value;
            }
        }

        /// <summary>
        /// Point is a value type, so assigning Start copies the coordinates, and later changes to
        /// the source point do not move this line.
        /// </summary>
        private Point start;

        /// <summary>
        /// End point.
        /// </summary>
        public Point End
        {
            get
            {
                return this.end;
            }
            set
            {
                this.end = value;
            }
        }

        private Point end;

        /// <summary>
        /// Position point.
        /// </summary>
        public Point Position
        {
            get
            {
                return this.position;
            }
            set
            {
                this.position = value;
            }
        }

        private Point position;

        /// <summary>
        /// Price.
        /// </summary>
        public double Price
        {
            get
            {
                return this.price;
            }
            set
            {
                this.price = value;
            }
        }

        private double price;

        /// <summary>
        /// These internal fields are shared with derived lines, and GannFanLine keeps its
        /// FractionLabel in _label.
        /// </summary>
        internal string _label;

        internal bool _active;

        internal double _value;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged with the given name only when at least one handler is attached,
        /// which avoids invoking a null delegate.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public GeometryLine()
        {
        }
    }
}
