using System.Windows.Forms;
using Xunit;

[Collection("Radio")]
public class StartTests
{
    [Fact]
    public void MainWindowOpensAndCloses()
    {
        bool shown = false;
        Timer timer = new Timer { Interval = 200 };
        // Ticks inside Run's message loop; closing the main window lets Run return.
        timer.Tick += (s, e) =>
        {
            timer.Stop();
            Form main = Application.OpenForms[0];
            shown = main is AppHost && main.Visible;
            main.Close();
        };
        timer.Start();
        AppHost.Run();
        Assert.True(shown);
    }
}
