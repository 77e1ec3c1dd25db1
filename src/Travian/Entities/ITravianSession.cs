namespace SOLTALIX.Travian.Entities
{
    /// <summary>
    /// One player's session; its state is saved into the session file.
    /// </summary>
    public interface ITravianSession : IXmlPersist
    {
        ICredentionals Credentionals { get; set; }

        /// <summary>
        /// Returns false when the session cannot start.
        /// </summary>
        bool Start();
    }
}
