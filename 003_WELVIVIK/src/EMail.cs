/*
 * Sends report emails with an inline screenshot. The constructor sets up one SMTP client on port
 * 587 with SSL and the given login. Send then puts the body text and JPEG bytes into an HTML view
 * and sends the message synchronously.
 */
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Text;

public class EMail
{
	private SmtpClient mSmtpClient;

	private MailAddress mFrom;

	private MailAddress mTo;

	public EMail(string id, string pw, string from, string to)
	{
		mSmtpClient = new SmtpClient("smtp.gmail.com", 587);
		mSmtpClient.UseDefaultCredentials = false;
		mSmtpClient.EnableSsl = true;
		mSmtpClient.DeliveryMethod = SmtpDeliveryMethod.Network;
		mSmtpClient.Credentials = new NetworkCredential(id, pw);
		mFrom = new MailAddress(from, "Report Sender", Encoding.UTF8);
		mTo = new MailAddress(to);
	}

	public void Send(string subject, string body, byte[] image)
	{
		MailMessage mailMessage = new MailMessage(mFrom, mTo);
		mailMessage.Subject = subject;
		mailMessage.SubjectEncoding = Encoding.UTF8;
		mailMessage.IsBodyHtml = true;
		mailMessage.Body = "Body";
		mailMessage.BodyEncoding = Encoding.UTF8;
		// The img tag's cid must equal the ContentId set on the linked resource below, or the
		// picture is not tied to the HTML.
		string html = $"<html><body> <h1>{"Info"}</h1><p>{body}</p><h1>{"ScreenShot"}</h1><img src=\"cid:{"ScreenShot"}\"> </body></html>";
		AlternateView alternateView = AlternateView.CreateAlternateViewFromString(html, null, "text/html");
		LinkedResource linkedResource = new LinkedResource(new MemoryStream(image), "image/jpeg");
		linkedResource.ContentId = "ScreenShot";
		alternateView.LinkedResources.Add(linkedResource);
		mailMessage.AlternateViews.Add(alternateView);
		// This blocks until the SMTP exchange ends, and any failure reaches the caller as an
		// exception.
		mSmtpClient.Send(mailMessage);
		mailMessage.Dispose();
	}
}
