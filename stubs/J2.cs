// Stand-in for the J2 host's plug-in library: its controls and the transaction whose lines its grid shows.
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace J2
{
    public class myUserControl : UserControl
    {
    }

    public class myDataGridView : DataGridView
    {
    }

    public class Transaction2
    {
        private DataTable _TransactionLines;

        public Transaction2()
        {
            this._TransactionLines = new DataTable("TransactionLines");
            this._TransactionLines.Columns.Add("ItemCode", typeof(string));
            this._TransactionLines.Columns.Add("Description", typeof(string));
        }

        public DataTable TransactionLines
        {
            get
            {
                return this._TransactionLines;
            }
        }

        // Hands on the ListChanged of the lines' view, which the host's grid is bound to.
        public event ListChangedEventHandler TransactionLinesChanged
        {
            add
            {
                this._TransactionLines.DefaultView.ListChanged += value;
            }
            remove
            {
                this._TransactionLines.DefaultView.ListChanged -= value;
            }
        }
    }
}
