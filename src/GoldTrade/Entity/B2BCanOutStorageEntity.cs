/*
 * The amount that can be taken out of storage for one game server.
 */
namespace Entity
{
    public class B2BCanOutStorageEntity
    {
        public decimal CanOutStorage { get; set; }
        public string GameServerCode { get; set; }
    }
}
