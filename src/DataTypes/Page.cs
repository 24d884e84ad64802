/*
 * Page record holding ids, title and source, int fields on who can view or edit, and edited,
 * created, parent and parent2 kept as strings.
 */
namespace VkApi.DataTypes
{
    public class Page
    {
        public long pid;
        public long group_id;
        public long creator_id;
        public string title;
        public string source;
        public int current_user_can_edit;
        public int current_user_can_edit_access;
        public int who_can_view;
        public int who_can_edit;
        public long editor_id;
        public string edited;
        public string created;
        public string parent;
        public string parent2;
    }
}
