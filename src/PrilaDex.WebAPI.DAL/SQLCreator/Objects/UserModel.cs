using PrilaDex.WebAPI.DAL.Attributes;

namespace PrilaDex.WebAPI.DAL.SQLCreator.Objects
{
    /// <summary>
    /// Użytkownik programu (operator) odczytywany przez <see cref="DataAdapters.UserDataAdapter"/>.
    /// </summary>
    [ClassDefinition(TableName = "WS_Users")]
    public class UserModel : IReadModel
    {
        public int Oid { get; set; }

        public string LoginName { get; set; }

        public string FullName { get; set; }
    }
}
