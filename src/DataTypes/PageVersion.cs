/*
 * Page version record holding hid, an int length, an edited string and the editor.
 */
namespace VkApi.DataTypes
{
    public class PageVersion
    {
        public long hid;
        public int length;
        public string edited;
        public long editor_id;
        public string editor_name;
    }
}
