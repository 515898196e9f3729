/*
 * Mosaic layouts, bands or two, three or four columns, valued 0 to 3, each tied to a culture key.
 */
using System.ComponentModel;
namespace JalvaDor {
    [TypeConverter(typeof(CultureEnumConverter))]
	public enum MosaicEnum {
        [CultureEnum("MENU_MOSAIC_BANDS")]
        Bands,
        [CultureEnum("MENU_MOSAIC_2_COLUMNS")]
        TwoColumns,
        [CultureEnum("MENU_MOSAIC_3_COLUMNS")]
        ThreeColumns,
        [CultureEnum("MENU_MOSAIC_4_COLUMNS")]
        FourColumns
	}
}
