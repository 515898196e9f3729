/*
 * Models a speed-lines drawing as a list of labelled fractions and supports deep copying. The
 * container clones its base state, then builds a fresh list of per-line clones.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using JalvaDor.Framework.Converter;

namespace JalvaDor.Serialization.DataObjects
{
    [Serializable]
    public class SpeedLine : ICloneable
    {
        private string _fractionLabel;
        public string FractionLabel
        {
            get { return _fractionLabel; }
            set { _fractionLabel = value; }
        }

        private double _fractionValue;
        public double FractionValue
        {
            get { return _fractionValue; }
            set { _fractionValue = value; }
        }

        public SpeedLine()
        {

        }

        public SpeedLine(string fractionLabel, double fractionValue)
        {
            FractionLabel = fractionLabel;
            FractionValue = fractionValue;
        }


        /// <summary>
        /// The shallow copy is independent, because the string field is immutable and the double is
        /// a value.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }

    [Serializable]
    public class SpeedLines : GeometryBase
    {
        private List<SpeedLine> _lines;

        public List<SpeedLine> Lines
        {
            get { return _lines; }
            set
            {
                _lines = value;
            }
        }

        public SpeedLines()
        {
            // Starts with an empty list, so a new instance can be enumerated and cloned without a
            // null list.
            Lines = new List<SpeedLine>();
        }

        public override object Clone()
        {
            // The as-cast gives null when base.Clone returns something other than SpeedLines, and
            // that null is returned to the caller.
            SpeedLines inst = base.Clone() as SpeedLines;
            if (inst == null)
            {
                return null;
            }
            // A new list with cloned items means the copy and the original share neither the list
            // nor any SpeedLine, so edits to one never show in the other.
            inst.Lines = new List<SpeedLine>();
            foreach (var line in this.Lines)
            {
                inst.Lines.Add((SpeedLine)line.Clone());
            }

            return inst;
        }

    }
}
