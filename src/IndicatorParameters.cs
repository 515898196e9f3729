using System;
using System.Collections.Generic;
using JalvaDor.Commands;
using JalvaDor.Extensions;
using JalvaDor.Indicators;

namespace JalvaDor
{
    /// <summary>
    /// Holds a collection of <see cref="IndicatorParameter"/> as well as the display name, shortcut and the indicator type.
    /// </summary>
    public class IndicatorParameters
    {
        /// <summary>
        /// Null until assigned; ShortCut only has an internal setter, so outside code reads it but
        /// cannot change it.
        /// </summary>
        private CustomKeyGesture shortCut;
        /// <summary>
        /// Sets a custom shortcut that appears in the right click menu of the indicator item on the indicators control.
        /// </summary>
        public CustomKeyGesture ShortCut
        {
            get
            {
                return this.shortCut;
            }
            internal set
            {
                this.shortCut = value;
            }
        }

        /// <summary>
        /// The name of the indicator that appears on the right click menu of the indicator item on the indicators control.
        /// </summary>
        public string IndicatorRealName
        {
            get
            {
                return this.indicatorRealName;
            }
            internal set
            {
                this.indicatorRealName = value;
            }
        }

        /// <summary>
        /// The type of the indicator as seen on the indicators control.
        /// </summary>
        public IndicatorType IndicatorType
        {
            get
            {
                return this.indicatorType;
            }
            internal set
            {
                this.indicatorType = value;
            }
        }

        private IndicatorType indicatorType;

        /// <summary>
        /// The list of indicator parameter.
        /// </summary>
        public List<IndicatorParameter> Parameters
        {
            get
            {
                return this.parameters;
            }
            internal set
            {
                this.parameters = value;
            }
        }

        /// <summary>
        /// Starts null; nothing here creates the list, so callers must assign it before iterating
        /// Parameters.
        /// </summary>
        private List<IndicatorParameter> parameters;

        /// <summary>
        /// The type of the  Clr indicator class that will be instantiated in the backend.
        /// </summary>
        public Type CLRIndicatorType
        {
            get
            {
                return this.clrIndicatorType;
            }
            internal set
            {
                this.clrIndicatorType = value;
            }
        }

        /// <summary>
        /// Type that gets instantiated in the backend, so it needs to name a concrete indicator
        /// class.
        /// </summary>
        private Type clrIndicatorType;

        private string indicatorRealName;

        /// <summary>
        /// Initializes a new instance of the <see cref="IndicatorParameters"/> class. 
        /// </summary>
        public IndicatorParameters()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IndicatorParameters"/> class. 
        /// </summary>
        public IndicatorParameters(string indicatorRealName)
        {
            // Goes through the internal setter, so the name is fixed at construction for code
            // outside this assembly.
            this.IndicatorRealName = indicatorRealName;
        }

        /// <summary>
        /// Converts to string.
        /// </summary>
        /// <returns>The indicator display name.</returns>
        public override string ToString()
        {
            // Returns null when the parameterless constructor was used and no name was ever set,
            // so menu text built from this can be empty.
            return this.IndicatorRealName;
        }
    }
}
