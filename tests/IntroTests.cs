using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    public class IntroTests
    {
        [Fact]
        public void IntroWindowThenRegistrationMessageThenTheProgramEnds()
        {
            string title = null, intro = null, message = null;
            using (Helpers.WhenShown<Intro.Form1>(form =>
            {
                title = form.Text;
                intro = form.Controls["lblIntro"].Text;
                // Once the intro closes, the registration stand-in's message comes.
                Helpers.WhenShown<Form>(box => { message = box.GetType().Name + ": " + box.Text; box.Close(); });
                ((Button)form.Controls["btnClose"]).PerformClick();
            }))
            {
                // Main is not public, so it is reached by reflection. Both the intro and the
                // message handlers are in place before it starts.
                typeof(Intro.Form1).Assembly.GetType("Intro.Program")
                    .GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            }
            Assert.Equal("Schirmfoto 2011 - 2.0", title);
            // The label must hold the resolved text, never the raw key.
            Assert.Contains(schirmfoto.Constants.li.GetEntry("schirmfoto.intro.printkey"), intro);
            Assert.DoesNotContain("schirmfoto.intro", intro);
            Assert.Equal("MessageBoxForm: Schirmfoto", message);
        }
    }
}
