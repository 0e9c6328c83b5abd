/*
 * Sends one plain-text UTF-8 email over SMTP with password credentials and reports the outcome as
 * a bool plus an error message instead of throwing. Recipient addresses and attachment file paths
 * each arrive as one string split on semicolons. The message and client are created inside the
 * try, so any failure, from a bad address to a missing file or a rejected send, lands in the
 * catch, and both are disposed in finally whether or not sending succeeded.
 */
using System;
using System.Net.Mail;
using System.Net;
using System.Text;

namespace Zalrilia.PC.Common.Helpers
{
    public class MailSendHelper
    {
        public static bool MailSend(string ToAddress, string Address, string Password, string Host, int port, string DisplayName, string Title, string Content, string Attachments, out string Error)
        {
            Error = "";
            const char separator = ';';
            MailMessage mEmail = null;
            SmtpClient smtp = null;
            try {
                mEmail = new MailMessage();
                // Every piece between semicolons must be a valid address, so a trailing semicolon
                // produces an empty entry that throws and makes the method return false.
                foreach(var to in ToAddress.Split(separator)) {
                    mEmail.To.Add(to);
                }
                mEmail.From = new MailAddress(Address, DisplayName, Encoding.UTF8);//发送人地址、名称、编码
                mEmail.Priority = MailPriority.High;                            //邮件的优先级，分为 低、普通、高 三种
                mEmail.Subject = Title;                                         //邮件标题
                mEmail.SubjectEncoding = Encoding.UTF8;                         //邮件标题编码
                mEmail.Body = Content;
                if(!string.IsNullOrWhiteSpace(Attachments)) {
                    //附件
                    foreach(var att in Attachments.Split(separator)) {
                        // Each path is opened as a file when its attachment is created, so a
                        // missing file fails here before any send.
                        Attachment attachment = new Attachment(att);
                        mEmail.Attachments.Add(attachment);
                    }
                }
                mEmail.BodyEncoding = Encoding.UTF8;                            //邮件内容编码
                mEmail.IsBodyHtml = false;                                      //是否是HTML邮件
                                                                                
                                                                                //邮件服务器以及Smtp客户端信息                         //邮件服务器
                var credential = new NetworkCredential(Address, Password);      //登陆邮件服务的账户和密码
                smtp = new SmtpClient();
                smtp.Credentials = credential;
                smtp.Host = Host;
                smtp.Port = port;
                //发送邮件
                smtp.Send(mEmail);
                return true;
            } catch(Exception ex) {
                Error = ex.Message;
                return false;
            } finally {
                // Disposing the message also releases the attachment files
                smtp?.Dispose();
                mEmail?.Dispose();
            }
        }
    }
}
