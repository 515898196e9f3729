/*
 * Serializable settings for one chart panel: whether it shows volume and OHLC data, its index, row
 * star proportion and scaling type, with a Clone that copies them field by field.
 */
using System;

namespace JalvaDor.Serialization.DataObjects
{
	[Serializable]
	public class Panel : ICloneable
	{
		private bool m_HasVolume;
		private bool m_HasOHLC;
		private int m_Index;
		private double m_RowStarProportion;
		private ScalingTypeEnum m_ScalingType;

		public bool HasVolume
		{
			get
			{
				return m_HasVolume;
			}
			set
			{
				m_HasVolume = value;
			}
		}

		public bool HasOHLC
		{
			get
			{
				return m_HasOHLC;
			}
			set
			{
				m_HasOHLC = value;
			}
		}

		public int Index
		{
			get
			{
				return m_Index;
			}
			set
			{
				m_Index = value;
			}
		}

		public double RowStarProportion
		{
			get
			{
				return m_RowStarProportion;
			}
			set
			{
				m_RowStarProportion = value;
			}
		}

		public ScalingTypeEnum ScalingType
		{
			get
			{
				return m_ScalingType;
			}
			set
			{
				m_ScalingType = value;
			}
		}

		/// <summary>
		/// Fields start at their defaults: both flags false, index 0 and proportion 0.
		/// </summary>
		public Panel()
		{
		}

		/// <summary>
		/// The panel holds no list, so a shallow copy lets the clone be changed on its own.
		/// </summary>
		public object Clone()
		{
			return MemberwiseClone();
		}
	}
}
