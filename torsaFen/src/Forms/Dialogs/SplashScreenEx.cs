namespace torsaFen.Forms.Dialogs
{
    using System.Windows.Forms;

    // The form Application.Run runs: it shows the splash image while MainView is created,
    // then shows MainView and ends the application when MainView closes.
    public class SplashScreenEx : Form
    {
        public SplashScreenEx()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            BackgroundImage = Properties.Resources.GD_splash;
            BackgroundImageLayout = ImageLayout.Stretch;
            ClientSize = BackgroundImage.Size;
            Text = "torsaFen";
            Shown += (sender, e) =>
            {
                Refresh();
                MainView mainView = new MainView();
                mainView.FormClosed += (s, a) => Close();
                mainView.Show();
                Hide();
            };
        }
    }
}
