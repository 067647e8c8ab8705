/*
 * User control whose constructor only runs designer-generated initialization.
 */
using System.Windows.Forms;

namespace gensalary2019
{
    public partial class msg_form : UserControl
    {
        public msg_form()
        {
            InitializeComponent();
        }
    }
}
