/*
 * Builds a timestamped, dash-framed log entry from a message. If the library's settings turn
 * mailing on, it emails the entry to the addresses and server named there. It then appends the
 * entry to the file set through FileName, and shows it in a message box if DisplayError was set
 * true. The two static setters hold state shared by the whole process, so FileName must be set
 * before LogErrorToFile is called or nothing is written. A mailing failure is added to the entry
 * and never stops the file write.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Net.Mail;
using System.Net;

namespace ErrorLoggerLib
{
    public class ErrorLogger
        {
        #region Private Variable
        /// <summary>
        /// Path the log is appended to; static, so every caller in the process shares it until it
        /// is set again.
        /// </summary>
        private static string _fileName;
        /// <summary>
        /// When true, each entry is also shown in a message box after it is written; false until
        /// set.
        /// </summary>
        private static bool _displayError;
        #endregion


        /// <summary>
        /// Write-only, like FileName: callers can set the flag but not read it back.
        /// </summary>
        public static bool DisplayError
        {
            set { _displayError = value; }
        }

        public static string FileName
        {
            set { _fileName = value; }
        }

     
        #region Private Method

        /// <summary>
        /// -- Send message
        /// </summary>
        /// <param name="smtpServer"></param>
        /// <param name="message"></param>
        /// <param name="subject"></param>
        /// <param name="from"></param>
        /// <param name="recipient"></param>
        /// <param name="cc"></param>
        /// <param name="bcc"></param>
        /// <param name="attachment"></param>
        private static void SendMessage(string smtpServer, string message, string subject, string from,
                                                string recipient, string cc, string bcc, string attachment)
        {
            try
            {
                // Null cc or bcc become empty so Split does not throw; splitting an empty string
                // yields one empty entry, which the loops below skip as blank.
                if (cc == null) cc = "";
                
                if (bcc == null) bcc = "";
                // Addresses are separated by semicolons, e.g. "a@x;b@y;" gives three entries; the
                // first becomes the constructor's To address, and the trailing empty one is
                // skipped.
                string[] sMailTo = recipient.Split(';');

                string[] sMailCC = cc.Split(';');

                string[] sMailBcc = bcc.Split(';');

                using MailMessage myMessage = new MailMessage(new MailAddress(from), new MailAddress(sMailTo[0]));
                // Starts at 1 because entry 0 was already given to the MailMessage constructor.
                for (int index = 1; index < sMailTo.GetLength(0); index++)
                {
                    string to = sMailTo[index];
                    if (to.Trim().Length > 0)
                    {
                        myMessage.To.Add(new MailAddress(to));
                    }
                }

                // Set the subject of the email message.
                myMessage.Subject = subject;
                myMessage.SubjectEncoding = Encoding.UTF8;

                // Set the body of the email message.
                myMessage.Body = message;

                for (int index = 0; index < sMailCC.GetLength(0); index++)
                {
                    string to = sMailCC[index];
                    if (to.Trim().Length > 0)
                    {
                        myMessage.CC.Add(new MailAddress(to));
                    }
                }

                for (int index = 0; index < sMailBcc.GetLength(0); index++)
                {
                    string to = sMailBcc[index];
                    if (to.Trim().Length > 0)
                    {
                        myMessage.Bcc.Add(new MailAddress(to));
                    }
                }

                myMessage.BodyEncoding = Encoding.UTF8;
                // The body is sent as plain text, so the line breaks in a log entry are kept.
                myMessage.IsBodyHtml = false;


                // An empty string means no attachment, which is what LogErrorToFile always passes.
                if (attachment.Length > 0)
                {
                    Attachment data = new Attachment(attachment, "application/octet-stream");
                    // Add the file attachment to this e-mail message.
                    myMessage.Attachments.Add(data);
                }

                using SmtpClient client = new SmtpClient(smtpServer)
                {
                    Credentials = CredentialCache.DefaultNetworkCredentials
                };

                // The server is reached with the default network credentials of the user running
                // the process.
                client.Send(myMessage);
            }
            catch (Exception ex)
            {
                // The rethrown exception carries the original error plus every field of the
                // message, so the log shows what was being sent.
                string strError = String.Format("\n\nFrom: {0}\nTo: {1}\nCC: {2}\nBcc: {3}\nSubject: {4}\nBody: {5}\nAttachment: {6}\n", from, recipient, cc, bcc, subject, message, attachment);
                throw new Exception(String.Format("{0}{1}", ex, strError));
            }
        }
        #endregion


        #region Public Method

        /// <summary>
        /// Log an error to a file
        /// </summary>
        /// <param name="message"></param>
        public static void LogErrorToFile(string message)
        {
            StreamWriter sw = null;

            StringBuilder sb = new StringBuilder();
            sb.Append("--------------------------------------------");
            sb.Append(Environment.NewLine);
            // Twelve-hour time with AM or PM, e.g. "03/07/24 02:05:09 PM".
            sb.Append(DateTime.Now.ToString("MM/dd/yy hh:mm:ss tt"));
            sb.Append(Environment.NewLine);
            sb.Append(Environment.NewLine);
            sb.Append(message);
            sb.Append(Environment.NewLine);
            sb.Append("--------------------------------------------");
            sb.Append(Environment.NewLine);

            ////////Send an error if SendErrorMessage is set to True
            //////////Will send an error even if DisplayErrors are false
            try
            {
                // Mail is tried whether or not DisplayError is set.
                if (ErrorLoggerLib.Properties.Settings.Default.SendErrorMessage == true)
                {

                    //Send the email
                    String fromAddress = ErrorLoggerLib.Properties.Settings.Default.SendErrorFrom;
                    String toAddress = ErrorLoggerLib.Properties.Settings.Default.SendErrorTO;
                    String ccAddress = ErrorLoggerLib.Properties.Settings.Default.SendErrorCC;
                    String bccAddress = ErrorLoggerLib.Properties.Settings.Default.SendErrorBCC;
                    String subject = ErrorLoggerLib.Properties.Settings.Default.ErrorEmailSubject;
                    String eMessage = sb.ToString();
                    String smtpserver = ErrorLoggerLib.Properties.Settings.Default.smtpserver;

                    SendMessage(smtpserver, eMessage, subject, fromAddress, toAddress, ccAddress, bccAddress, "");
                }
            }
            catch (Exception eError)
            {
                // The send failure becomes part of the entry, so it reaches the file and the
                // message box instead of being thrown.
                sb.Append(Environment.NewLine);
                sb.Append(Environment.NewLine);
                sb.Append(eError);
            }
            try
            {
                // AppendText creates the file if it is missing; an unset or invalid path throws
                // here and is handled by the catch below.
                sw = File.AppendText(_fileName);
                sw.WriteLine(sb.ToString());
                sw.WriteLine("");
                // Closed before the message box, so other writers are not locked out while it shows.
                sw.Close();
                if (_displayError)
                    MessageBox.Show(sb.ToString());
            }
            catch (Exception ex)
            {
                // Failures to write the log are shown even when DisplayError is false.
                MessageBox.Show(ex.ToString());
            }
            finally
            {
                // Closes the writer when a write throws after the file was opened; on the normal
                // path it was already closed above.
                if (sw != null)
                    sw.Close();
            }
        }
        #endregion
    }
}
