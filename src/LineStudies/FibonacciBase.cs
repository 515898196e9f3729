/*
 * Keeps a Fibonacci study's level lines in step with its serialized data object. Serialize copies
 * each level's percentage and active flag into a TSerializeObject, then hands it to the base.
 * Deserialize and ApplyDefault let the base restore its state first, then copy active flags onto
 * the shape's existing lines by matching percentage. Duplicate copies flags from this study to the
 * new copy the same way. The shape owns the lines, so nothing here adds or removes levels.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;
using JalvaDor.PaintObjects;
using JalvaDor.Serialization.DataObjects;

namespace JalvaDor.LineStudies
{
    /// <summary>
    /// Base study implementation for representing generaic Fibbonacci line study
    /// </summary>
    public abstract class FibonacciBase<TShapeObject, TSerializeObject> : 
        GeometryBase<TShapeObject, TSerializeObject>
        where TShapeObject : FibonacciShape, new()
        where TSerializeObject : Serialization.DataObjects.FibonacciBase, new()
    {
        public override Brush DefaultColor
        {
            get { return ResourceColorScheme.Get(ResourceColorScheme.ColorKey.Fibonacci); }
        }

        public ObservableCollection<PaintObjects.FibonacciLine> Lines
        {
            // Returns the shape's own collection, so before a shape exists this is null rather
            // than empty.
            get { return _shape != null ? _shape.Lines : null; }
        }

        public FibonacciBase(string key, ChartPanel chartPanel)
            : base(key, chartPanel)
        {
        }

        public override Serialization.DataObjects.LineStudy Serialize(Serialization.DataObjects.LineStudy serialized)
        {
            // Any argument not of the concrete type, including null, is replaced by a new
            // instance, so the levels are written to the right data type.
            if (!(serialized is TSerializeObject))
                serialized = Activator.CreateInstance<TSerializeObject>();

            var ceo = serialized as TSerializeObject;
            // Cleared first so a reused serialized object does not end up with each level twice.
            ceo.Lines.Clear();
            foreach (var line in Lines)
                ceo.Lines.Add( new Serialization.DataObjects.FibonacciLine(line.Percentage, line.Active)); 


            return base.Serialize(ceo);
        }

        public override void Deserialize(Serialization.DataObjects.LineStudy source)
        {
            // Base state is restored before the level flags are applied to the shape's current
            // lines.
            base.Deserialize(source);

            var fib = source as Serialization.DataObjects.FibonacciBase;
            if (fib == null)
                return;

            DeserializeFibonacciLines(fib);
        }

        public override Serialization.DataObjects.LineStudy ApplyDefault()
        {
            var fib = base.ApplyDefault() as Serialization.DataObjects.FibonacciBase;
            // Levels are applied only when the base returns Fibonacci data; otherwise fib is null,
            // and that null is returned.
            if (fib is Serialization.DataObjects.FibonacciBase)
                DeserializeFibonacciLines(fib);

            return fib;
        }

        public override LineStudy Duplicate(ChartPanel panel, LineStudy source)
        {
            FibonacciBase<TShapeObject, TSerializeObject> fibMirror;
            if ((fibMirror = base.Duplicate(panel, source) as FibonacciBase<TShapeObject, TSerializeObject>) != null)
            {
                // The copy keeps its own FibonacciLine objects and takes the active state of the
                // matching levels, so it shows this drawing's levels.
                foreach (PaintObjects.FibonacciLine item in fibMirror.Lines)
                {
                    // Levels are matched by exact percentage, and a level in the copy with no
                    // match keeps its own state.
                    var match = Lines.FirstOrDefault(l => l.Percentage == item.Percentage);
                    if (match != null)
                        item.Active = match.Active;
                }
            }
            return fibMirror;
        }

        /// <summary>
        /// Applies the active state of the matching serialized Fibonacci lines to the current lines.
        /// The 0 and 1 levels are always made active.
        /// </summary>
        /// <param name="fib">Serialized Fibonacci study holding the line states.</param>
        private void DeserializeFibonacciLines(Serialization.DataObjects.FibonacciBase fib)
        {
            if (fib == null) 
                return;

            foreach (var line in Lines)
            {
                var curr = line; // copy to closure in foreach
                // Only the first serialized line with an equal percentage counts, and a current
                // line with no match keeps its flag. For example, if serialized 0 and 0.382 are
                // both inactive, level 0 becomes active, 0.382 becomes inactive, and an unmatched
                // level 1 is left unchanged.
                if (fib.Lines != null &&
                    (fib.Lines.Where(item => item.Percentage == curr.Percentage).FirstOrDefault() is Serialization.DataObjects.FibonacciLine))
                   if (fib.Lines.Where(item => item.Percentage == curr.Percentage).FirstOrDefault().Percentage == 0)
                        line.Active = true;
                    else if (fib.Lines.Where(item => item.Percentage == curr.Percentage).FirstOrDefault().Percentage == 1)
                       line.Active = true;
                   else
                        line.Active = fib.Lines.Where(
                            item => item.Percentage == curr.Percentage).FirstOrDefault().Active;
            }
        }
    }
}
