// Stand-in for MetroFramework, an outside Windows Forms theme library that no registry serves.
// Only what the program uses: MetroForm as a plain Form, and the namespaces its files import.
namespace MetroFramework
{
}

namespace MetroFramework.Controls
{
}

namespace MetroFramework.Forms
{
    public class MetroForm : System.Windows.Forms.Form
    {
    }
}
