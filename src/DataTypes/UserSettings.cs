/*
 * Flags enum of access settings on the default int base. None is 0 and each other member is a
 * distinct power of two up to 2048, so masks combine with bitwise OR; for example, FriendsAccess |
 * PhotosAccess = 2 + 4 = 6.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace VkApi.DataTypes
{
    [Flags]
    public enum UserSettings
    {
        None = 0,
        NotificationsAccess = 1,
        FriendsAccess = 2,
        PhotosAccess = 4,
        MusicAccess = 8,
        VideoAccess = 16,
        ProposalAccess = 32,
        QuestionsAccess = 64,
        WikiAccess = 128,
        MenuLinkAccess = 256,
        WallPublicationAccess = 512,
        ActivityAccess = 1024,
        Notesaccess = 2048
    }
}
