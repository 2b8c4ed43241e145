/*
 * A list-view row that holds a reference to its parent Backup, stored and returned unchanged
 * through ParentBackup.
 */
using System.Windows.Forms;

namespace brataVo.lorreTro.syraDex
{
    public class BackupChildListViewItem : System.Windows.Forms.ListViewItem
    {
        protected Backup m_bParentBackup = null;

        public Backup ParentBackup
        {
            get { return m_bParentBackup; }
            set { m_bParentBackup = value; }
        }

        public BackupChildListViewItem()
        { }   
    }
}
