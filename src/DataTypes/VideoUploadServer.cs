/*
 * Video upload target holding upload_url, vid, name, description and owner_id.
 */
namespace VkApi.DataTypes
{
    public class VideoUploadServer
    {
        public string upload_url;
        public long vid;
        public string name;
        public string description;
        public long owner_id;
    }
}
