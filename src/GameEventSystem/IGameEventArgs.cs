namespace GameEventSystem
{
    /// <summary>
    /// Every event what you want to pass has to inherit this class.
    /// </summary>
    public abstract class IGameEventArgs
    {
        /// <summary>
        /// Protected, so only subclasses are created and used as typed payloads.
        /// </summary>
        protected IGameEventArgs()
        {
        }
    }
}
