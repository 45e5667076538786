using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using fenvavik.OrderModel;
using fenvavik.utils.MultiLanguage;
using Xunit;

/// <summary>The back-end stand-in's licence check, the alert mail and the order print.</summary>
public class ServerMailPrintTests
{
    [Fact]
    public void OrderServiceRefusesEveryActivationKey()
    {
        fenvavik.OrderWebServices.OrderWebServices ows = new fenvavik.OrderWebServices.OrderWebServices("http://127.0.0.1/OrderServices");
        // the server does know the dealer's pick points ...
        Assert.NotEmpty(ows.getDealerSoftPickPoint(1));
        // ... but gives none for a key, so the caller treats every key as invalid
        PickPoint[] pickPoints;
        ows.validateIdentificationKey("ABCD-1234-EFGH", 1, out pickPoints);
        Assert.True(pickPoints == null || pickPoints.Length == 0);
    }

    /// <summary>SMTP sink on 127.0.0.1:25 for one mail; returns what the client sent.</summary>
    static string Sink(TcpListener listener)
    {
        StringBuilder sb = new StringBuilder();
        using (TcpClient c = listener.AcceptTcpClient())
        {
            NetworkStream s = c.GetStream();
            StreamReader r = new StreamReader(s, Encoding.ASCII);
            StreamWriter w = new StreamWriter(s, Encoding.ASCII);
            w.NewLine = "\r\n";
            w.AutoFlush = true;
            w.WriteLine("220 sink");
            bool data = false;
            string line;
            while ((line = r.ReadLine()) != null)
            {
                sb.AppendLine(line);
                if (data) { if (line == ".") { data = false; w.WriteLine("250 queued"); } continue; }
                string cmd = line.ToUpperInvariant();
                if (cmd.StartsWith("DATA")) { data = true; w.WriteLine("354 go on"); }
                else if (cmd.StartsWith("QUIT")) { w.WriteLine("221 bye"); break; }
                else w.WriteLine("250 ok");
            }
        }
        return sb.ToString();
    }

    [Fact]
    public void AlertMailIsHandedToSmtpAndAFailedSendIsThrownToTheCatchingCaller()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 25);
        listener.Start();
        string received = null;
        Thread t = new Thread(delegate () { received = Sink(listener); });
        t.Start();
        // as SendmailActiveUp (WorkFlow3.7) calls it: the sender is a bare name
        ActiveUp.Mail.Smtp.SmtpClient.QuickSend("ImageDesk iDesk 1.0.0.0 ", "alerts@mail.example",
            "ImageDesk iDesk 1.0.0.0 ALERT-->", "ERROR: management service down", "127.0.0.1");
        t.Join(10000);
        listener.Stop();
        Assert.Contains("RCPT TO:<alerts@mail.example>", received);
        Assert.Contains("ALERT-->", received);
        Assert.Contains("management service down", received);

        // nothing listens now: the send fails with an exception the caller's catch takes
        Assert.ThrowsAny<Exception>(delegate () {
            ActiveUp.Mail.Smtp.SmtpClient.QuickSend("ImageDesk", "alerts@mail.example", "s", "b", "127.0.0.1"); });
    }

    [Fact]
    public void PrintModulePrintsTheOrderOverItsPages()
    {
        Order order = new Order();
        order.DealerOrderNumber = "1001";
        order.JobList = new Job[120];
        for (int i = 0; i < order.JobList.Length; i++)
        {
            order.JobList[i] = new Job();
            order.JobList[i].ProductName = "Print 10x15";
            order.JobList[i].PrintsRequested = 2;
        }
        PrintModule.PrintModule print = new PrintModule.PrintModule(new DiccionarioPlus("iDesk"));
        PageCounter controller = new PageCounter();
        print.PrintController = controller;
        // the layout file printOrder (WorkFlow3.7) passes: Data\iDeskPrint.imv
        print.print(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Data\iDeskPrint.imv"), order);
        Assert.True(controller.Pages >= 2);

        // the printer the program prints on by default: none here, a catchable error
        print.PrintController = new StandardPrintController();
        Assert.Throws<InvalidPrinterException>(delegate () {
            print.print(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Data\iDeskPrint.imv"), order); });
    }

    /// <summary>A printer device that draws each page on a bitmap and counts them.</summary>
    class PageCounter : PrintController
    {
        public int Pages;
        Bitmap page;
        public override Graphics OnStartPage(PrintDocument document, PrintPageEventArgs e)
        {
            Pages++;
            page = new Bitmap(850, 1100);
            return Graphics.FromImage(page);
        }
        public override void OnEndPage(PrintDocument document, PrintPageEventArgs e)
        {
            e.Graphics.Dispose();
            page.Dispose();
        }
    }
}
