/*
 * Serializable settings for one Fibonacci level: a percentage plus Active and IsEnabled flags.
 * Every field is a value type, so the memberwise Clone gives a fully independent copy.
 */
using System;
using System.Xml.Serialization;

namespace JalvaDor.Serialization.DataObjects
{
    [Serializable]
    public class FibonacciLine : System.ICloneable
    {
		#region Methods

		#region Public Methods

        public object Clone()
        {
            return this.MemberwiseClone();
        }
        #endregion

		#endregion

		#region Constructors

		public FibonacciLine()
		{
		}

		/// <summary>
		/// Sets only Percentage and Active; IsEnabled stays false until it is assigned.
		/// </summary>
		public FibonacciLine(double percentage, bool active)
		{
			Percentage = percentage;
			Active = active;
		}

		#endregion

		#region Fields

		private double m_Percentage;
	    private bool m_Active;
        private bool m_isEnabled;

		#endregion

		#region Properties

		public double Percentage
		{
			get { return m_Percentage; }
			set { m_Percentage = value; }
		}

		public bool Active
		{
			get { return m_Active; }
			set { m_Active = value; }
		}

        public bool IsEnabled
        {
            get { return m_isEnabled; }
            set { m_isEnabled = value; }
        }

		#endregion
    }
}
