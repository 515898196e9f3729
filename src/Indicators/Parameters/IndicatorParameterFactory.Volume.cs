using System;

namespace JalvaDor.Indicators.Parameters
{
    /// <summary>
    /// The parameters of the Volume study's sources; this part waits on that study.
    /// </summary>
    public static partial class IndicatorParameterFactory
    {
        /// <summary>
        /// Equities default to Quantity. The validator accepts only the fields in
        /// Volume.EquitiesVolumeFields, so the default has to be among them.
        /// </summary>
        public static IndicatorParameter CreateVolumeForEquity()
        {
            var result = new IndicatorParameter()
            {
                Name = CultureResource.INDICATOR_PARAMETER_VOLUME_FOR_EQUITY,
                ParameterType = ParameterType.ptSourceSerieVolumeForEquity,
                DefaultValue = SeriesTypeOHLC.Quantity,
                ValueType = typeof(SeriesTypeOHLC),
                OwnerName = String.Empty,
                EnumValidator = ValidationRuleFactory.EnumList<SeriesTypeOHLC>(Volume.EquitiesVolumeFields)
            };

            return result;
        }

        /// <summary>
        /// Commodities default to TradedContracts, checked against Volume.CommoditiesVolumeFields
        /// the same way. OwnerName stays empty in both.
        /// </summary>
        public static IndicatorParameter CreateVolumeForCommodity()
        {
            var result = new IndicatorParameter()
            {
                Name = CultureResource.INDICATOR_PARAMETER_VOLUME_FOR_COMMODITY,
                ParameterType = ParameterType.ptSourceSerieVolumeForCommodity,
                DefaultValue = SeriesTypeOHLC.TradedContracts,
                ValueType = typeof(SeriesTypeOHLC),
                OwnerName = String.Empty,
                EnumValidator = ValidationRuleFactory.EnumList<SeriesTypeOHLC>(Volume.CommoditiesVolumeFields)
            };

            return result;
        }
    }
}
