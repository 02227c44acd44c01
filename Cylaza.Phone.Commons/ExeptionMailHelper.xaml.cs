/*
 * Reports an exception by mail. SendExeptionMail fills a mail compose task with a support address,
 * the app's assembly name as subject and a body listing the exception and its inner exceptions.
 * The page shows the message of the static ExeptionObject, which must be set before navigating to
 * it, and lets the user send the mail or quit the application.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Text;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Tasks;
using Microsoft.Xna.Framework;

namespace Cylaza.Phone.Commons
{
    public partial class SendExeptionMailHelper : PhoneApplicationPage
    {
        public static Exception ExeptionObject { get; set; }
        public SendExeptionMailHelper()
        {
            InitializeComponent();
            Loaded += new RoutedEventHandler(SendExeptionMailHelper_Loaded);
        }

        public static void SendExeptionMail(Exception exeption)
        {
            if (exeption == null) return;

            var mailTask = new EmailComposeTask();

            mailTask.To = "support@company.example";
            mailTask.Subject = Application.Current.GetType().Assembly.FullName;
            mailTask.Body = GetExceptionMailBody(exeption);
            
            try
            {
                mailTask.Show();
            }
            catch (InvalidOperationException) { }
        }

        void SendExeptionMailHelper_Loaded(object sender, RoutedEventArgs e)
        {
            this.txtBlkExeptionMessage.Text = ExeptionObject.Message;
        }

        private void btnSendExeption_Click(object sender, RoutedEventArgs e)
        {
            SendExeptionMail(ExeptionObject);
        }

        private void btnQuit_Click(object sender, RoutedEventArgs e)
        {
            EndApplication();
        }

        private static void EndApplication()
        {
            var game = new Game();

            game.Exit();
        }

        /// <summary>
        /// Walks the InnerException chain, writing each exception's ToString with an "Inner
        /// exception:" line between them; e.g. A wrapping B gives A's text, the marker, then B's
        /// text.
        /// </summary>
        private static string GetExceptionMailBody(Exception exeption)
        {
            var builder = new StringBuilder();

            while (exeption != null)
            {
                builder.AppendLine(exeption.ToString());
                exeption = exeption.InnerException;

                if (exeption != null) { builder.AppendLine("Inner exception:"); }
            }

            return builder.ToString();
        }
    }
}
