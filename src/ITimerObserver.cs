using System;
namespace JalvaDor {
    /// <summary>
    /// Interfaz para suscribirse a un objeto encargado de notificar
    /// el avance de tiempo aplicado al mecanismo delay del componente.
    /// </summary>
    public interface ITimerObserver {
        /// <summary>
        /// Medio de comunicación entre el componente y el mecanismo delay.
        /// Esta propiedad siempre debe ser devuelta como respuesta a cada
        /// una de las ocasiones en las que el mecanismo dispara su evento
        /// de actualización.
        /// </summary>
        IDisposable Token { get; set; }

        /// <summary>
        /// Actualización en base al tiempo. Cualquier acción que deba ser
        /// tomada en consideración cuándo el avance temporal sea notificado.
        /// </summary>
        void TimeElapsed();
    }
}
