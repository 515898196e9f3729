namespace JalvaDor.PaintObjects.Channels {
    /// <summary>
    /// Interfaz de un píncel de canales.
    /// </summary>
    public interface IChannelShape {
        /// <summary>
        /// Mirrors BandPrice in the serialised IChannel.
        /// </summary>
        double BandHeight { get; set; }
    }
}
