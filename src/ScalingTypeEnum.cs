namespace JalvaDor
{
    public enum ScalingTypeEnum
    {
        Linear
    }
}
