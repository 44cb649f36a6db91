/*
 * Dialog for editing an array of points, given table info and a status text.
 */
using System.Windows.Forms;
using MPT2HartCmd2;

namespace MPT3Configurator.Views
{
	public interface ITableEditor
	{
		DialogResult ShowDialog();

		void Close();

		Point[] Points { get; set; }
		UserTableInfo TableInfo { set; }
		string TableStatus { set;  }
	}
}
