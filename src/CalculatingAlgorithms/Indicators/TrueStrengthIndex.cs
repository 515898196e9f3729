/*
 * Computes a true strength index from a plain list of values. It takes the change between
 * neighbouring values and the absolute size of that change, smooths each through two chained
 * moving averages, and divides the results, scaled by 100. CalculateTSI drives the whole run, and
 * the base-class calculation hooks are left empty. The two averages are reused: first for
 * momentum, then cleared and rerun for absolute momentum. The same result list instance is
 * returned on every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaDor.CalculatingAlgorithms.MovingAverages;

namespace JalvaDor.CalculatingAlgorithms.Indicators
{
    public class TrueStrengthIndex : CalculatingAlgorithmBase
    {
        private IList<double> _seriesValues;
        private int _periodMM1;
        private int _periodMM2;
        private MovingAverageBase _firstMovingAverage;


        public TrueStrengthIndex()
        {
            _listMomentum = new List<double>();
            _listMomentumAbsolute = new List<double>();
            _tsiList = new List<double>();
        }

        public IList<double> CalculateTSI(bool isUpdate, IList<double> seriesValues, int periodMM1, int periodMM2,
            MovingAverageBase firstMovingAverage, MovingAverageBase secondMovingAverage)
        {
            _seriesValues = seriesValues;
            _periodMM1 = periodMM1;
            _periodMM2 = periodMM2;
            _firstMovingAverage = firstMovingAverage;
            _secondMovingAverage = secondMovingAverage;
            var mmMomentumValues = new List<double>();
            var mmMomentumAbsoluteValues = new List<double>();

            // Momentum holds one entry fewer than the input; values 10, 12, 11 give momentum 2, -1
            // and absolute momentum 2, 1.
            CalculateMomentum();

            _firstMovingAverage.SetSource(_listMomentum);
            _firstMovingAverage.Calculate();

            // The second average takes the first average's output as its source, which gives the
            // double smoothing.
            _secondMovingAverage.SetSource(_firstMovingAverage);
            _secondMovingAverage.Calculate();

            // Copied to a list before the averages are cleared and reused for absolute momentum
            // below.
            mmMomentumValues = _secondMovingAverage.ToList();

            ClearMovingAverages();

            _firstMovingAverage.SetSource(_listMomentumAbsolute);
            _firstMovingAverage.Calculate();

            _secondMovingAverage.SetSource(_firstMovingAverage);
            _secondMovingAverage.Calculate();

            mmMomentumAbsoluteValues = _secondMovingAverage.ToList();

            SetTSI(mmMomentumValues, mmMomentumAbsoluteValues, isUpdate);

            return _tsiList;
        }

        protected override void ProcessCalculation(short points)
        {
        }

        protected override void ProcessUpdating(int sourceIndex)
        {
        }

        private void CalculateMomentum()
        {
            double momentum;

            // Cleared so that repeated calls do not append to the previous run's momentum.
            ResetValues();

            for (var i = 1; i < _seriesValues.Count; i++)
            {
                momentum = _seriesValues[i] - _seriesValues[i - 1];
                _listMomentum.Add(momentum);
                _listMomentumAbsolute.Add(Math.Abs(momentum));
            }
        }

        private void ResetValues()
        {
            _listMomentum.Clear();
            _listMomentumAbsolute.Clear();
        }

        private IList<double> GetMomentumAbsolute()
        {
            return _listMomentumAbsolute;
        }

        private void SetTSI(IList<double> mmMomentum, IList<double> mmMomentumAbsolute, bool isUpdate)
        {
            if (isUpdate)
            {
                // The update path replaces only the last element, using the last smoothed values,
                // so it relies on an earlier full call having filled _tsiList.
                _tsiList.Update(_tsiList.Count - 1, 100 * mmMomentum.LastValue() / mmMomentumAbsolute.LastValue());
                return;
            }

            _tsiList.Clear();

            for (var i = 0; i < mmMomentum.Count; i++)
            {
                // For example, smoothed momentum 0.5 over smoothed absolute momentum 2 gives 25.
                _tsiList.Add(100 * mmMomentum[i] / mmMomentumAbsolute[i]);
            }
        }

        private void ClearMovingAverages()
        {
            if (_firstMovingAverage != null)
                _firstMovingAverage.Clear();

            if (_secondMovingAverage != null)
                _secondMovingAverage.Clear();
        }
    }
}
