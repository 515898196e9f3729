/*
 * For each pair of consecutive source values, stores at index - 1 the result of Ⴀ applied to the
 * ratio of the value at index to the value before it, so n source values give n - 1 results.
 */
using JalvaDor.Framework.Converter;

namespace JalvaDor.CalculatingAlgorithms.Indicators
{
	public class ReturnCalculationAlgorithm : CalculatingAlgorithmBase
	{
		protected override void ProcessCalculation(short points)
		{
			for (int i = 1; i < base.Source.Count; i++)
			{
				this.ProcessUpdating(i);
			}
		}

		protected override void ProcessUpdating(int index)
		{
			if (index >= 1)
			{
				base.Insert(index - 1, this.GetCalculatedValue(index));
			}
		}

		private double GetCalculatedValue(int index)
		{
			return EnumMatchToBooleanConverter.Ⴀ(base.Source[index] / base.Source[index - 1], 965, 966);
		}
	}
}
