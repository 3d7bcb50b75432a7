/*
 * Runs YoutubeAPIWrapper.exe as a separate mono process against a local VideoService and checks
 * the message it sends, as written to a log. YoutubeDataTests shares one StandIns fixture, which
 * copies the program and its libraries into a fresh temp folder and writes its config with the
 * service URL. On Dispose, the fixture stops the service and deletes the folder. Each test runs
 * the program with one refresh token (or none) and compares the logged arguments string.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using VideoServiceServer;
using Xunit;

namespace Youtube.Tests {
	// Runs YoutubeAPIWrapper.exe (its Main) under Mono against the video service stand-in and the window stand-in.
	public sealed class StandIns : IDisposable {
		private static readonly string Bin = Path.GetDirectoryName(new Uri(typeof(StandIns).Assembly.CodeBase).LocalPath);
		private readonly VideoService service = new VideoService(Path.Combine(Bin, "videoservice.json"));
		private readonly string run = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

		public StandIns() {
			Directory.CreateDirectory(run);
			// Only the native .so files, the program and the Google.Apis and Newtonsoft.Json
			// assemblies are copied.
			foreach (string file in Directory.GetFiles(Bin).Where(f => f.EndsWith(".so") || f.EndsWith("YoutubeAPIWrapper.exe")
					|| Path.GetFileName(f).StartsWith("Google.Apis") || Path.GetFileName(f).StartsWith("Newtonsoft.Json"))) {
				File.Copy(file, Path.Combine(run, Path.GetFileName(file)));
			}
			// The @URL@ placeholder in the template is replaced by the service URL, so the program
			// talks to this service.
			string config = File.ReadAllText(Path.Combine(Bin, "YoutubeAPIWrapper.exe.config.in")).Replace("@URL@", service.Url);
			File.WriteAllText(Path.Combine(run, "YoutubeAPIWrapper.exe.config"), config);
		}

		// Returns the lines the window stand-in logged.
		public string[] RunProgram(params string[] args) {
			// Each run gets its own log file, so runs never read each other's lines.
			string log = Path.Combine(run, Guid.NewGuid().ToString("N") + ".log");
			var start = new ProcessStartInfo("mono", "\"" + Path.Combine(run, "YoutubeAPIWrapper.exe") + "\" " + string.Join(" ", args)) {
				UseShellExecute = false
			};
			// The USER32STUB_LOG variable names the file the logged window calls go to.
			start.EnvironmentVariables["USER32STUB_LOG"] = log;
			using (Process process = Process.Start(start)) {
				// A run that takes over 60 seconds or exits nonzero fails the test.
				Assert.True(process.WaitForExit(60000));
				Assert.Equal(0, process.ExitCode);
			}
			// A run that sent nothing may leave no log, which gives an empty array.
			return File.Exists(log) ? File.ReadAllLines(log) : new string[0];
		}

		// The arguments string of the one WM_COPYDATA (0x4A) sent with CN_MSGID (0x88E8) to the window.
		public string SentArguments(string refreshToken) {
			// Assert.Single requires exactly one SendMessage line, and it returns that line.
			string message = Assert.Single(RunProgram(refreshToken), l => l.StartsWith("SendMessage"));
			const string head = "SendMessage msg=0x4A wParam=0x88E8 id=0 arguments=";
			Assert.StartsWith(head, message);
			return message.Substring(head.Length);
		}

		public void Dispose() {
			service.Dispose();
			Directory.Delete(run, true);
		}
	}

	public class YoutubeDataTests : IClassFixture<StandIns> {
		private readonly StandIns standIns;

		public YoutubeDataTests(StandIns standIns) {
			this.standIns = standIns;
		}

		[Fact]
		public void SendsIngestionAddressAndStreamNameOfTheActiveBroadcast() {
			// The ingestion address and stream name are joined with '&'.
			Assert.Equal("rtmp://127.0.0.1/live2&streamer-stream-name", standIns.SentArguments("streamer-refresh-token"));
		}

		[Fact]
		public void DoesNothingWithoutArgument() {
			// With no argument, nothing is logged at all.
			Assert.Empty(standIns.RunProgram());
		}

		[Fact]
		public void SendsErrorWhenTheServiceRefusesTheRefreshToken() {
			Assert.StartsWith("Error: ", standIns.SentArguments("unknown-refresh-token"));
		}

		[Theory]
		[InlineData("idle-refresh-token", "")]
		[InlineData("unbound-refresh-token", "Error: Failed to obtain the live stream")]
		public void SendsWhatTheCodeGivesWithoutAStream(string refreshToken, string expected) {
			Assert.Equal(expected, standIns.SentArguments(refreshToken));
		}
	}
}
