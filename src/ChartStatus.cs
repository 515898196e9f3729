/*
 * Lists chart states, from building and ready through zoom, indicator-config change, disposing and
 * info-panel moving.
 */
namespace JalvaDor
{
    public enum ChartStatus
    {
        Building,
        Ready,
        ZoomStart,
        IndicatorConfigChanged,
        Disposing,
        InfoPanelMoving
    }
}
