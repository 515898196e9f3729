/*
 * Combines two price ticks, or scales one, by a formula with two factors, and reverses such
 * results back toward the first tick's prices. Each IFormula class builds a new Tick that keeps
 * the first tick's date and runs one FormulaFactory helper on Open, High, Low and Close.
 * FormulaFactory holds the arithmetic for each operation and its reverse, where the reverse takes
 * the second operand as one value, plus parsing and range checks for factors typed by the user.
 * Most of its arithmetic helpers catch any exception, log it through Logger and return 0.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using JalvaDor.Commands;
using JalvaDor.Extensions;
using JalvaDor.Indicators;
using JalvaDor.Interfaces;
using IList = System.Collections.IList;

namespace JalvaDor
{
   /// <summary>
   /// Subtracts a scaled second series from a scaled first one, always using the second tick's
   /// Close as the second operand for all four prices.
   /// </summary>
   public class FormulaSubtraction : IFormula
   {
      #region Properties *************************************************************************

      public double Factor1 { get; set; }

      public double Factor2 { get; set; }

      public FormulaOperations Operation => FormulaOperations.Subtraction;

      #endregion Properties **********************************************************************

      #region IFormula implementation ************************************************************

      /// <summary>
      /// Example: tick1.Open 10 with Factor1 2 and tick2.Close 5 with Factor2 3 gives Open = 20 -
      /// 15 = 5.
      /// </summary>
      public ITick Calculate(ITick tick1, ITick tick2)
      {
         ICloneable retTick = new Tick
         {
            Date = tick1.Date,
            Open = FormulaFactory.Subtract(tick1.Open, Factor1, tick2.Close, Factor2),
            High = FormulaFactory.Subtract(tick1.High, Factor1, tick2.Close, Factor2),
            Low = FormulaFactory.Subtract(tick1.Low, Factor1, tick2.Close, Factor2),
            Close = FormulaFactory.Subtract(tick1.Close, Factor1, tick2.Close, Factor2)
         };

         return retTick as ITick;
      }

      public ITick Calculate(ITick bar)
      {
         // The single-tick form has no subtraction to do and returns null.
         return null;
      }

      /// <summary>
      /// factor2 is added back as given, so passing the scaled second close recovers tick1:
      /// RevertSubtract(5, 2, 15) = (5 + 15) / 2 = 10.
      /// </summary>
      public ITick Revert(ITick tick, double factor2)
      {
         ICloneable retTick = new Tick
         {
            Date = tick.Date,
            Open = FormulaFactory.RevertSubtract(tick.Open, Factor1, factor2),
            High = FormulaFactory.RevertSubtract(tick.High, Factor1, factor2),
            Low = FormulaFactory.RevertSubtract(tick.Low, Factor1, factor2),
            Close = FormulaFactory.RevertSubtract(tick.Close, Factor1, factor2)
         };

         return retTick as ITick;
      }

      public ITick Revert(ITick tick)
      {
         // Returns null, as the single-tick Calculate does.
         return null;
      }

      #endregion IFormula implementation *********************************************************
   }

   public static class FormulaFactory
   {
      #region Fields *****************************************************************************

      /// <summary>
      /// Inclusive bounds that IsFactorValid applies to every factor.
      /// </summary>
      private static double _minValue = -100000d;
      private static double _maxValue = 100000d;

      #endregion Fields **************************************************************************

      #region Properties *************************************************************************

      public static double MinValue => _minValue;

      public static double MaxValue => _maxValue;

      #endregion Properties **********************************************************************

      #region Methods ****************************************************************************

      public static double Sum(double value1, double factor1, double value2, double factor2)
      {
         return value1 * factor1 + value2 * factor2;
      }

      public static double RevertSum(double value1, double factor1, double value2)
      {
         double result = 0d;
         try
         {
            // Undoes Sum when value2 is the already scaled second term: Sum(10, 2, 3, 1) = 23,
            // then (23 - 3) / 2 = 10.
            result = (value1 - value2) / factor1;
         }
         catch (Exception ex)
         {
            Logger.WriteEntry(ex, null);
         }

         return result;
      }

      public static double Subtract(double value1, double factor1, double value2, double factor2)
      {
         return value1 * factor1 - value2 * factor2;
      }

      public static double RevertSubtract(double value1, double factor1, double value2)
      {
         double result = 0d;
         try
         {
            result = (value1 + value2) / factor1;
         }
         catch (Exception ex)
         {
            Logger.WriteEntry(ex, null);
         }

         return result;
      }

      public static double Multiply(double value1, double factor1, double value2, double factor2)
      {
         double result = 0d;
         try
         {
            // Example: 10 * 2 * (3 * 1) = 60.
            result = value1 * factor1 * (value2 * factor2);
         }
         catch (Exception ex)
         {
            Logger.WriteEntry(ex, null);
         }

         return result;
      }

      public static double RevertMultiply(double value1, double factor1, double value2)
      {
         double result = 0d;
         try
         {
            // Undoes Multiply when value2 is the scaled second operand: 60 / 3 / 2 = 10.
            result = value1 / value2 / factor1;
         }
         catch (Exception ex)
         {
            Logger.WriteEntry(ex, null);
         }

         return result;
      }

      public static double Divide(double value1, double factor1, double value2, double factor2)
      {
         double result = 0d;
         try
         {
            // Example: 10 * 2 / (4 * 1) = 5.
            result = value1 * factor1 / (value2 * factor2);
         }
         catch (Exception ex)
         {
            Logger.WriteEntry(ex, null);
         }

         return result;
      }

      public static double RevertDivide(double value1, double factor1, double value2)
      {
         double result = 0d;
         try
         {
            // Undoes Divide when value2 is the scaled divisor: 5 * 4 / 2 = 10.
            result = value1 * value2 / factor1;
         }
         catch (Exception ex)
         {
            Logger.WriteEntry(ex, null);
         }

         return result;
      }

      public static double Deflate(double value1, double factor1, double value2, double factor2, bool history)
      {
         double result = 0d;
         try
         {
            double deflator = value2 * factor2;
            // With history set, value1 is multiplied by the deflator as is and factor1 is not
            // applied; otherwise value1 * factor1 is divided by the deflator and multiplied back,
            // e.g. 10, 2, 4, 1 gives 20 / 4 * 4 = 20.
            if (history)
            {
               result = value1 * deflator;
            }
            else
            {
               result = Divide(value1, factor1, value2, factor2) * deflator;
            }
         }
         catch (Exception ex)
         {
            Logger.WriteEntry(ex, null);
         }

         return result;
      }

      public static double RevertDeflation(double value1, double value2)
      {
         double result = 0d;
         try
         {
            // Divides by the raw value2 alone; no factor takes part in this reverse.
            result = value1 / value2;
         }
         catch (Exception ex)
         {
            Logger.WriteEntry(ex, null);
         }

         return result;
      }

      public static double Percent(double value1, double factor1, double value2, double factor2)
      {
         double result = 0d;
         try
         {
            double first = value1 * factor1;
            double second = value2 * factor2;
            // Change of the first scaled value against the second, as a percentage of the second's
            // magnitude: 110 against 100 gives 10, and 90 against -100 gives 190.
            result = (first - second) / Math.Abs(second) * 100d;
         }
         catch (Exception ex)
         {
            Logger.WriteEntry(ex, null);
         }

         return result;
      }

      public static double RevertPercent(double value1, double factor1, double value2)
      {
         double result = 0d;
         try
         {
            // Undoes Percent when value2 is the scaled base: (10 * 100 / 100 + 100) / 1 = 110.
            result = (value1 * Math.Abs(value2) / 100d + value2) / factor1;
         }
         catch (Exception ex)
         {
            Logger.WriteEntry(ex, null);
         }

         return result;
      }

      /// <summary>
      /// Reads a factor typed as a number: an optional sign, digits and optional decimals after a
      /// point or a comma; false for any other text.
      /// </summary>
      public static bool RegExTryParse(string text, out double value)
      {
         value = 0d;
         // A null text is matched as empty and fails; digits are required before any separator, so
         // ".5" and exponent forms are rejected, while surrounding whitespace is allowed.
         var match = System.Text.RegularExpressions.Regex.Match(text ?? string.Empty, @"^\s*([+-]?\d+)(?:[.,](\d+))?\s*$");
         if (!match.Success)
         {
            return false;
         }

         // The decimal part is rejoined with a point and parsed with the invariant culture, so
         // "-3,5" and "-3.5" both give -3.5.
         var number = match.Groups[1].Value + (match.Groups[2].Success ? "." + match.Groups[2].Value : string.Empty);
         return double.TryParse(number, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value);
      }

      public static bool IsFactorValid(double factor, int maxDecimalPlaces)
      {
         // Zero is rejected along with anything outside MinValue..MaxValue; the digit count from
         // NumericValuesExtensions.GetDecimalDigits is checked only for factors in range.
         bool isValid = factor >= MinValue && factor <= MaxValue && factor != 0d;
         if (isValid)
         {
            int decimalDigits = NumericValuesExtensions.GetDecimalDigits(factor);
            isValid = decimalDigits <= maxDecimalPlaces;
         }

         return isValid;
      }

      #endregion Methods *************************************************************************
   }

   /// <summary>
   /// Applies no operation between ticks: the single-tick Calculate multiplies every price by
   /// Factor1 and the single-tick Revert divides by it, while the two-argument forms return null.
   /// </summary>
   public class FormulaNoOperation : IFormula
   {
      #region Properties *************************************************************************

      public double Factor1 { get; set; }

      public double Factor2 { get; set; }

      public FormulaOperations Operation => FormulaOperations.None;

      #endregion Properties **********************************************************************

      #region IFormula implementation ************************************************************

      public ITick Calculate(ITick tick1, ITick tick2)
      {
         return null;
      }

      public ITick Calculate(ITick tick1)
      {
         // With Factor1 at 0 every price comes out 0.
         ICloneable retTick = new Tick
         {
            Date = tick1.Date,
            Open = tick1.Open * Factor1,
            High = tick1.High * Factor1,
            Low = tick1.Low * Factor1,
            Close = tick1.Close * Factor1
         };

         return retTick as ITick;
      }

      public ITick Revert(ITick tick, double value)
      {
         return null;
      }

      public ITick Revert(ITick tick)
      {
         // Division by a zero factor is skipped and the same tick instance is returned unchanged.
         if (Factor1 == 0d)
         {
            return tick;
         }

         ICloneable retTick = new Tick
         {
            Date = tick.Date,
            Open = tick.Open / Factor1,
            High = tick.High / Factor1,
            Low = tick.Low / Factor1,
            Close = tick.Close / Factor1
         };

         return retTick as ITick;
      }

      #endregion IFormula implementation *********************************************************
   }
}
