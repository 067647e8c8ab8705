using Xunit;

namespace gensalary2019.Tests
{
    public class MsgFormTests
    {
        public MsgFormTests()
        {
            Program.work_folder();
        }

        // Layout 5 asks yes (3) or no (4); layout 6 offers save all (1), back (2), cancel all (4).
        [Theory]
        [InlineData(5, "b_yes", 3)]
        [InlineData(5, "b_cancel", 4)]
        [InlineData(6, "b_save", 1)]
        [InlineData(6, "b_save_all", 2)]
        [InlineData(6, "b_cancel", 4)]
        public void the_clicked_button_is_the_answer(int layout, string button, int answer)
        {
            project_functions.msg_chos = 0;
            Ui.Answer<msgForm>(button);
            msgForm m = new msgForm(layout, "?");
            m.ShowDialog();
            Assert.Equal(answer, project_functions.msg_chos);
            Assert.Equal(answer, m.chose_val);
        }
    }
}
