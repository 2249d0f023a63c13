/*
 * Checks two editor panels, the about panel and the message box, by clicking their named buttons
 * and reading their visibility and results. The Find helper locates a control by name among all
 * nested children and insists on exactly one match.
 */
using System.Linq;
using System.Windows.Forms;
using Pelretix.Ts.Core;
using Xunit;

namespace Pelretix.Ts.Core.Tests
{
    public class PanelTests
    {
        /// <summary>
        /// Controls.Find with true also searches descendants. Single makes the test fail if the
        /// name is missing or used twice.
        /// </summary>
        static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        [Fact]
        public void AboutPanelShowsBothVersionLinesApartAndCloses()
        {
            TestHost host;
            TsController controller = TestHost.Create(out host);

            using (TestHost.OpenEditor(controller))
            {
                TsEditor editor = controller.Editor;
                TsAbout about = editor.Controls.OfType<TsAbout>().Single();
                // ShowAbout and the close click go through editor.Invoke, so they run on the
                // editor's own thread.
                editor.Invoke((MethodInvoker)editor.ShowAbout);
                Assert.True(about.Visible);

                Label line1 = Find<Label>(about, "labelLine1");
                Label line2 = Find<Label>(about, "labelLine2");
                Assert.Equal(TsCore.Core.CoreInfo(true), line1.Text);
                Assert.Equal(TsCore.Core.BuildInfo(), line2.Text);
                int end = line1.Left + TextRenderer.MeasureText(line1.Text, line1.Font).Width;
                Assert.True(end < line2.Left, line1.Text + " ends at " + end + ", line 2 begins at " + line2.Left);

                editor.Invoke((MethodInvoker)Find<Button>(about, "tsButtonClose").PerformClick);
                Assert.False(about.Visible);
            }
        }

        [Fact]
        public void MessageBoxKeepsTheAnswerAndHides()
        {
            TestHost host;
            TsController controller = TestHost.Create(out host);

            using (Form form = new Form())
            {
                TsMessageBox box = new TsMessageBox(controller);
                box.Message = "Overwrite the program?";
                form.Controls.Add(box);
                form.Show();

                Find<Button>(box, "tsButtonYes").PerformClick();
                Assert.Equal(DialogResult.Yes, box.Result);
                Assert.False(box.Visible);

                // Showing the same box again lets the No button be checked on the same instance,
                // with Result overwritten by the new answer.
                box.Visible = true;
                Find<Button>(box, "tsButtonNo").PerformClick();
                Assert.Equal(DialogResult.No, box.Result);
                Assert.False(box.Visible);
            }
        }
    }
}
