using com.dravirio.ECommerceApi.Basic;

namespace MagicShopper.objects
{
    /// <summary>
    /// Used to accept notices from admin
    /// </summary>
    public class Notice : AbstractPrimaryObject
    {
        string _noticeName;
        string _noticeDesc;

        /// <summary>
        /// Used when inserting new Notice
        /// </summary>
        /// <param name="name">The name ie title of notice.</param>
        /// <param name="desc">The description of the notice.</param>
        public Notice(string name, string desc)
        {
            _noticeName = name;
            _noticeDesc = desc;
        }

        /// <summary>
        /// Used when selecting Notices from DB
        /// </summary>
        /// <param name="id"></param>
        /// <param name="_noticeName"></param>
        /// <param name="_noticeDesc"></param>
        public Notice(int id, string _noticeName, string _noticeDesc)
        {
            this.id = id;
            this._noticeName = _noticeName;
            this._noticeDesc = _noticeDesc;
        }

        /// <summary>
        /// Gets and sets the Notice name
        /// </summary>
        public string noticeName
        {
            get
            {
                return _noticeName;
            }
            set
            {
                this._noticeName = value;
            }
        }

        /// <summary>
        /// Gets and sets the description of the notice
        /// </summary>
        public string noticeDesc
        {
            get
            {
                return _noticeDesc;
            }
            set
            {
                _noticeDesc = value;
            }
        }

        /// <summary>
        /// Fixed id of the notice record looked up as the thank-you notice, so that row's id in the
        /// database must match this value.
        /// </summary>
        public static int THANKYOUID = 6;
    }
}
