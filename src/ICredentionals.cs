/*
 * Credentials contract: login, password and domain text that can be persisted through XML.
 */
namespace SOLTALIX
{
    public interface ICredentionals : IXmlPersist
    {
        string Login { get; set; }

        string Password { get; set; }

        string Domain { get; set; }
    }
}
