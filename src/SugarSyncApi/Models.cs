/*
 * Plain data holders that SugarSyncClient fills from the service's XML replies: a user's quota and
 * special-folder URLs, a folder's attributes, and a folder listing split into subfolders and
 * files, with an exception type that carries a message. The string fields that name other
 * resources (WebArchive, Deleted, Parent, Collections, Files, Contents, Ref) hold URLs as text.
 */
using System;
using System.Collections.Generic;

namespace SugarSyncApi
{
    // 処理失敗（拒否・通信エラー）
    public class SugarSyncException : Exception
    {
        public SugarSyncException(string message) : base(message) { }
    }

    // ユーザ情報
    public class UserInfo
    {
        public Quota Quota { get; set; }
        public string WebArchive { get; set; }
        public string Deleted { get; set; }
    }

    // 容量
    public class Quota
    {
        public ulong Limit { get; set; }
        public ulong Usage { get; set; }
    }

    // 共有設定
    public class Sharing
    {
        public bool Enabled { get; set; }
    }

    // フォルダ情報
    public class ContainerInfo
    {
        public string DisplayName { get; set; }
        public string DsId { get; set; }
        /// <summary>
        /// GetContainerInfo sets this to DateTime.MinValue when the reply has no timeCreated
        /// element.
        /// </summary>
        public DateTime Created { get; set; }
        public string Parent { get; set; }
        public string Collections { get; set; }
        public string Files { get; set; }
        public string Contents { get; set; }
        public Sharing Sharing { get; set; }
    }

    // フォルダの内容
    public class Content
    {
        /// <summary>
        /// GetContents fills both with ready lists, so they can be enumerated more than once, and
        /// an empty folder gives empty lists rather than null.
        /// </summary>
        public IEnumerable<CollectionItem> CollectionItems { get; set; }
        public IEnumerable<FileItem> FileItems { get; set; }
    }

    // フォルダ
    public class CollectionItem
    {
        public string DisplayName { get; set; }
        public string Ref { get; set; }
        public string Contents { get; set; }
    }

    // ファイル
    public class FileItem
    {
        public string DisplayName { get; set; }
        public string Ref { get; set; }
    }
}
