/*
 * Feeds NMEA text to the main window's GPS handler and checks the fix it keeps and the track
 * records it writes. It also checks what the handler passes over: partial sentences, wrong
 * checksums, no-fix sentences, other sentence types and a comma decimal separator. The working
 * copy starts with no .trk file, so the track file's size reflects only the sentences sent here.
 */
using System.Globalization;
using System.IO;
using System.Threading;
using Xunit;

namespace PocketPlanner.Tests
{
	public class GPSTests : WorkingDirectory
	{
		private const string TrackFile = "Program Files/PocketPlanner/Charts/track.trk";

		/// <summary>
		/// Wraps a body as "$body*checksum" plus CR LF, taking the checksum from
		/// clsNeptune.GetChecksum so that each sentence passes the handler's check.
		/// </summary>
		private static string Sentence(string body)
		{
			return "$" + body + "*" + new clsNeptune().GetChecksum("$" + body + "*") + "\r\n";
		}

		[Fact]
		public void AValidRMCSentenceSetsThePositionAndAddsATrackRecord()
		{
			FormMain main = LoadedMain();
			// A sentence split across two reads is taken once it is complete
			string sentence = Sentence("GPRMC,101500.00,A,5027.0000,N,00218.0000,W,6.0,100.0,141226,,");
			// The first 20 characters end partway through the latitude, so the handler has to hold
			// them until the rest arrives.
			main.ProcessGPSData(sentence.Substring(0, 20));
			Assert.False(main.GPS.valid);
			main.ProcessGPSData(sentence.Substring(20));

			Assert.True(main.GPS.valid);
			// 5027.0000 N is 50 degrees 27 minutes, 50 + 27/60 = 50.45, and 00218.0000 W is 2 +
			// 18/60 = 2.30, negative because it is west.
			Assert.Equal(50.45, main.GPS.lat, 6);
			Assert.Equal(-2.30, main.GPS.lon, 6);
			Assert.Equal(6.0, main.GPS.speed);
			Assert.Equal(100.0, main.GPS.bearing);
			Assert.Equal(1, main.trackCount);
			// One fix gives an 87-byte track file and the second fix below brings it to 174, twice
			// that, so each fix appends a record of the same length.
			Assert.Equal(87, new FileInfo(TrackFile).Length);

			main.ProcessGPSData(Sentence("GPRMC,101501.00,A,5026.9997,N,00217.9974,W,6.0,100.0,141226,,"));
			Assert.Equal(174, new FileInfo(TrackFile).Length);

			// A stationary receiver leaves the course empty; the fix stands and keeps its course
			main.ProcessGPSData(Sentence("GPRMC,101502.00,A,5026.9997,N,00217.9974,W,0.0,,141226,,"));
			Assert.True(main.GPS.valid);
			Assert.Equal(0.0, main.GPS.speed);
			Assert.Equal(100.0, main.GPS.bearing);

			// A device whose decimal separator is a comma reads the sentence's points the same
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
			try
			{
				main.ProcessGPSData(Sentence("GPRMC,101503.00,A,5027.5000,N,00218.0000,W,6.5,100.0,141226,,"));
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = culture;
			}
			// 27.5 minutes gives 50 + 27.5/60 = 50.4583333, so the sentence's points were read as
			// decimal points under the German culture.
			Assert.Equal(50.4583333, main.GPS.lat, 6);
			Assert.Equal(6.5, main.GPS.speed);
		}

		[Fact]
		public void ASentenceWithAWrongChecksumIsIgnored()
		{
			FormMain main = LoadedMain();
			main.ProcessGPSData("$GPRMC,101500.00,A,5027.0000,N,00218.0000,W,6.0,100.0,141226,,*00\r\n");
			Assert.False(main.GPS.valid);
			Assert.Equal(0, main.trackCount);
			// The sentence carries 00 in place of its computed checksum; no fix is taken, no
			// record is counted and no track file is created.
			Assert.False(File.Exists(TrackFile));
		}

		[Fact]
		public void ANoFixSentenceWithEmptyFieldsLeavesTheGPSInvalid()
		{
			FormMain main = LoadedMain();
			main.ProcessGPSData(Sentence("GPRMC,101500.00,A,5027.0000,N,00218.0000,W,6.0,100.0,141226,,"));
			Assert.True(main.GPS.valid);
			main.ProcessGPSData(Sentence("GPRMC,101501.00,V,,,,,,,141226,,"));
			Assert.False(main.GPS.valid);
			Assert.Equal(1, main.trackCount);

			// The decoder reports no fix rather than throwing
			double lat = 0, lon = 0, sog = 0, cog = 0;
			bool valid = false;
			// Called directly on a sentence that has no checksum suffix.
			new NmeaDecode().rmcdecode("$GPRMC,101501.00,V,,,,,,,141226,,", ref lat, ref lon, ref valid, ref sog, ref cog);
			Assert.False(valid);
		}

		[Fact]
		public void SentencesOtherThanRMCAreSkipped()
		{
			FormMain main = LoadedMain();
			// A GGA and a GSA sentence arrive in one call; although GGA holds a position, neither
			// sets a fix or adds a track record.
			main.ProcessGPSData(Sentence("GPGGA,101500.00,5027.0000,N,00218.0000,W,1,08,0.9,10.0,M,47.0,M,,") +
				Sentence("GPGSA,A,3,04,05,,09,12,,,24,,,,,2.5,1.3,2.1"));
			Assert.False(main.GPS.valid);
			Assert.Equal(0, main.trackCount);
		}
	}
}
