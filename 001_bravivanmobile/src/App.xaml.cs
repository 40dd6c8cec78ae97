/*
 * Sets up the app: loads the XAML components, subscribes to first-chance exceptions on the app
 * domain, sets English as the culture for the current thread and as the default for new threads,
 * and then sets the root page.
 */
using System.Globalization;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace bravivan.mobile
{
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();

            AppDomain.CurrentDomain.FirstChanceException += CurrentDomain_FirstChanceException;

            var customCulture = new CultureInfo("en");
            Thread.CurrentThread.CurrentCulture = customCulture;
            Thread.CurrentThread.CurrentUICulture = customCulture;
            CultureInfo.DefaultThreadCurrentCulture = customCulture;
            CultureInfo.DefaultThreadCurrentUICulture = customCulture;


            MainPage = new MainPage();
        }

        /// <summary>
        /// Runs for each exception thrown in the domain before any catch block sees it, including
        /// exceptions that are later handled; it only reads the message.
        /// </summary>
        private void CurrentDomain_FirstChanceException(object? sender, FirstChanceExceptionEventArgs e)
        {

            if (e != null)
            {
                var message = e.Exception?.Message;
            }
        }
    }
}
