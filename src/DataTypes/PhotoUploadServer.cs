/*
 * Pairs a long aid with the upload_url string for a photo upload.
 */
namespace VkApi.DataTypes
{
    public class PhotoUploadServer
    {
        public long aid;
        public string upload_url;
    }
}
