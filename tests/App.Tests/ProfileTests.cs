using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Radio;
using Xunit;

/// <summary>
/// The program's file and the radio jobs of the main window: Save and Open, Read and Write against the
/// stand-in radio, and what happens when the file or the radio is not there.
/// </summary>
[Collection("Radio")]
public class ProfileTests
{
    /// <summary>A host of the family that has channels, contacts and ID ranges, filled through the model.</summary>
    private static ChannelHost FilledHost()
    {
        // The first channel and first band of this product seed the host; the test at 84 also
        // compares the product after a load.
        ProductInfo product = DeviceRegistry.GetFifteenthEntry();
        ChannelHost host = ChannelHost.Create(product, product.GetChannels()[0], product.GetBands()[0], true, null);
        ComponentHost parts = host.GetComponents();
        // Channel i gets receive 430.125 + i and transmit 440.5 + i, so channel 2 is 432.125 and
        // 442.5, the values the test at 83 expects; channel 1 is digital and channel 2 analog.
        for (int i = 1; i <= 2; i++)
        {
            IdGenerator channel = new IdGenerator();
            channel.SetId(i);
            channel.SetName("CH" + i);
            channel.SetMode(i == 1 ? SignalMode.Digital : SignalMode.Analog);
            channel.SetRxFrequency(430.125M + i);
            channel.SetTxFrequency(440.5M + i);
            parts.ChannelRecords().Add(channel);
        }
        ConfigBlock contact = parts.GetEntries().CreateEntry(ComponentIndex.First);
        contact.Name = "Team";
        parts.GetEntries().Add(contact);
        parts.Records().Add(new ChannelRecord { Kind = 1, Start = 1000, Stop = 2000 });
        ComponentItem zone = new ComponentItem();
        zone.SetId(1);
        zone.SetName("Zone");
        // The zone is given the second channel record itself; after a load the test checks that
        // the zone refers to the very same object as the channel list.
        zone.GetChannels().Add(parts.ChannelRecords()[1]);
        parts.ConfigNodes().Add(zone);
        return host;
    }

    /// <summary>The channels, contacts and ID ranges of a host, as text to compare.</summary>
    private static string Describe(ChannelHost host)
    {
        ComponentHost parts = host.GetComponents();
        StringBuilder text = new StringBuilder();
        foreach (IdGenerator channel in parts.ChannelRecords())
        {
            text.AppendFormat("channel {0} {1} {2} {3} {4};", channel.GetId(), channel.GetName(), channel.GetMode(), channel.GetRxFrequency(), channel.GetTxFrequency());
        }
        foreach (ConfigBlock contact in parts.GetEntries())
        {
            text.AppendFormat("contact {0} {1} {2};", contact.Id, contact.Address, contact.Name);
        }
        foreach (ChannelRecord range in parts.Records())
        {
            // Start is masked to its low 24 bits (0xFFFFFF), so bits above them are left out of
            // the comparison; Stop is compared whole.
            text.AppendFormat("range {0} {1} {2} {3};", range.GetId(), range.Kind, range.Start & 0xFFFFFF, range.Stop);
        }
        foreach (ComponentItem zone in parts.ConfigNodes())
        {
            // Zones are compared by id, name and channel count only; which channel they hold is
            // checked by reference in the test.
            text.AppendFormat("zone {0} {1} {2};", zone.GetId(), zone.GetName(), zone.GetChannels().Count);
        }
        return text.ToString();
    }

    [Fact]
    public void SavedHostOpensWithItsChannelsContactsRangesAndItems()
    {
        ChannelHost host = FilledHost();
        Packet item = new Packet { Type = 1, Subtype = 2, Sequence = 3, Flags = 4, Data = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 }, Records = new List<Record> { new Record { Timestamp = 9, Counter = 10, Code = 11 } } };
        string path = Path.GetTempFileName();
        ProfileFile.Save(path, host, new List<Packet> { item });

        IList<Packet> items;
        ChannelHost opened = ProfileFile.Load(path, out items);

        // Equal descriptions cover every channel, contact, range and zone at once; the next line
        // pins one channel so that two equally empty descriptions cannot pass.
        Assert.Equal(Describe(host), Describe(opened));
        Assert.Contains("channel 2 CH2 Analog 432.125 442.5;", Describe(opened));
        Assert.Same(opened.GetComponents().ChannelRecords()[1], opened.GetComponents().ConfigNodes().Find(1).GetChannels()[0]);
        Assert.Equal(host.Context().Device().Product(), opened.Context().Device().Product());
        Packet back = Assert.Single(items);
        // The four header bytes are compared as one array, so two swapped fields also fail.
        Assert.Equal(new byte[] { 1, 2, 3, 4 }, new[] { back.Type, back.Subtype, back.Sequence, back.Flags });
        Assert.Equal(item.Data, back.Data);
        Assert.Equal(11, Assert.Single(back.Records).Code);
        File.Delete(path);
    }

    [Fact]
    public void ReadShowsTheRadioAndWrittenEditsComeBack()
    {
        ChannelHost filled = FilledHost();
        string image = Path.GetTempFileName();
        // Saved with no packet list, then loaded into the radio as its image at 113.
        ProfileFile.Save(image, filled, null);
        RadioServer radio = new RadioServer(0, new RadioDevice("RADIO8", 0));
        radio.Start();
        Environment.SetEnvironmentVariable("RADIO_PORT", radio.Port.ToString());
        AppSession.Disconnect();
        AppHost window = new AppHost();
        window.Show();
        BoxCloser boxes = new BoxCloser();
        try
        {
            // ReadRadio returns before the host is replaced, so the host is compared by reference
            // while messages are pumped.
            ChannelHost before = window.Host;
            window.ReadRadio();
            Assert.True(PumpUntil(() => window.Host != before));
            // The first read gets the radio's own contents, before any image is loaded.
            Assert.StartsWith("channel 1 CH1 Digital 431.25 436.25;channel 2 CH2 Digital 432.5 437.5;channel 3 CH3 Analog 433.75 438.75;channel 4 CH4 Analog 435 440;contact", Describe(window.Host));

            radio.LoadImage(image);
            before = window.Host;
            window.ReadRadio();
            Assert.True(PumpUntil(() => window.Host != before));
            Assert.Equal(Describe(filled), Describe(window.Host));

            window.Host.GetComponents().ChannelRecords()[1].SetRxFrequency(433.25M);
            window.Host.GetComponents().GetEntries().FindEntryByName("Team").Name = "Base";
            before = window.Host;
            window.WriteRadio();
            // ReadRadio is called again on every poll until a read gives a new host, because
            // WriteRadio also returns before it is done.
            Assert.True(PumpUntil(() =>
            {
                window.ReadRadio();
                return window.Host != before;
            }));
            string read = Describe(window.Host);
            Assert.Contains("channel 2 CH2 Analog 433.25 442.5;", read);
            Assert.Contains(" Base;", read);
            // The old contact name must be gone, not merely joined by the new one.
            Assert.DoesNotContain("Team", read);
            // No message box may have opened during the reads and the write.
            Assert.Empty(boxes.Texts);
        }
        finally
        {
            boxes.Dispose();
            window.Dispose();
            AppSession.Disconnect();
            radio.Stop();
            // RADIO_PORT and the session are cleared so later tests in the Radio collection do not
            // reach this server.
            Environment.SetEnvironmentVariable("RADIO_PORT", null);
            File.Delete(image);
        }
    }

    [Fact]
    public void OpenOfAFileThatIsNotOneLeavesTheHost()
    {
        string path = Path.GetTempFileName();
        AppHost window = new AppHost();
        try
        {
            ChannelHost before = window.Host;
            // Both the empty file made by GetTempFileName and plain text must fail and leave the
            // same host object.
            Assert.False(window.LoadFile(path));
            File.WriteAllText(path, "not a file of the program");
            Assert.False(window.LoadFile(path));
            Assert.Same(before, window.Host);
        }
        finally
        {
            window.Dispose();
            AppSession.Disconnect();
            File.Delete(path);
        }
    }

    [Fact]
    public void ReadAndWriteWithoutRadioShowTheMessage()
    {
        RadioServer gone = new RadioServer(0);
        // Starting and stopping the server gives a port number with no server behind it.
        gone.Start();
        gone.Stop();
        Environment.SetEnvironmentVariable("RADIO_PORT", gone.Port.ToString());
        AppSession.Disconnect();
        AppHost window = new AppHost();
        window.Show();
        BoxCloser boxes = new BoxCloser();
        try
        {
            ChannelHost before = window.Host;
            window.ReadRadio();
            Assert.True(PumpUntil(() => boxes.Texts.Count == 1));
            // WriteRadio is repeated until a second box appears.
            Assert.True(PumpUntil(() =>
            {
                window.WriteRadio();
                return boxes.Texts.Count == 2;
            }));
            Assert.Equal(new[] { ResourceStrings.Get(6179), ResourceStrings.Get(6179) }, boxes.Texts);
            Assert.Same(before, window.Host);
        }
        finally
        {
            boxes.Dispose();
            window.Dispose();
            AppSession.Disconnect();
            Environment.SetEnvironmentVariable("RADIO_PORT", null);
        }
    }

    /// <summary>
    /// Polls done; between checks it pumps messages 20 times with 10 ms sleeps, about 200 ms. After
    /// 20 seconds it returns false so the caller's Assert fails.
    /// </summary>
    private static bool PumpUntil(Func<bool> done)
    {
        DateTime end = DateTime.Now.AddSeconds(20);
        while (!done())
        {
            if (DateTime.Now > end)
            {
                return false;
            }
            for (int i = 0; i < 20; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }
        return true;
    }

    /// <summary>Closes each message box that opens while it runs and keeps the message it showed.</summary>
    private sealed class BoxCloser : IDisposable
    {
        /// <summary>
        /// A Windows Forms timer ticks on the UI thread and only while messages are pumped, so
        /// boxes close only inside PumpUntil.
        /// </summary>
        private readonly Timer timer = new Timer { Interval = 100 };

        public readonly List<string> Texts = new List<string>();

        public BoxCloser()
        {
            this.timer.Tick += (s, e) => this.CloseBoxes();
            this.timer.Start();
        }

        private void CloseBoxes()
        {
            // Application.OpenForms is copied first because closing a form changes it during the
            // loop.
            foreach (Form form in new List<Form>(Application.OpenForms.Cast<Form>()))
            {
                if (!(form is AppHost))
                {
                    // The private message field is read by reflection; a form without it is
                    // recorded by its title.
                    FieldInfo message = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    this.Texts.Add(message == null ? form.Text : (string)message.GetValue(form));
                    form.Close();
                }
            }
        }

        public void Dispose()
        {
            this.timer.Dispose();
        }
    }
}
