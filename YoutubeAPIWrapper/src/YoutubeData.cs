/*
 * Takes an OAuth refresh token from the command line and uses it to find the signed-in account's
 * active YouTube broadcast and the ingestion address and stream name of its bound stream. It then
 * posts that text to another window as a WM_COPYDATA message. Main calls
 * GetYoutubeLiveStreamDetails and packs the result into a YoutubeMessageData block in unmanaged
 * memory. It then hands a COPYDATASTRUCT pointing at that block to SendMessageToCN, which also
 * frees it. The client id and secret come from encrypted resources that Decrypt turns back into
 * text.
 */
using Google.Apis.Auth.OAuth2;
using Google.Apis.Auth.OAuth2.Flows;
using Google.Apis.Auth.OAuth2.Responses;
using Google.Apis.Services;
using Google.Apis.YouTube.v3;
using Google.Apis.YouTube.v3.Data;
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Reflection;

namespace YoutubeAPIWrapper {
	/// <summary>
	/// Laid out to match the Win32 COPYDATASTRUCT that WM_COPYDATA expects, where lpData points at
	/// cbData bytes of payload.
	/// </summary>
	public struct COPYDATASTRUCT {
		public IntPtr dwData;
		public int cbData;
		public IntPtr lpData;
	}

	public struct YoutubeMessageData {
		public int id;

		/// <summary>
		/// Marshalled inline as a fixed 256-character buffer, so longer text does not fit in full
		/// when copied to unmanaged memory.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
		public string arguments;
	}

	public class YoutubeData {
		private const Int32 WM_COPYDATA = 0x004A;
		private const Int32 CN_MSGID = 0x88E8;

		/// <summary>
		/// Holds the last stream found, and GetYoutubeLiveStreamDetails clears it when any step
		/// throws.
		/// </summary>
		private static LiveStream currentStream = null;

		[DllImport("User32.dll", SetLastError = false)]
		public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

		[DllImport("User32.Dll")]
		public static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, IntPtr lParam);

		private static void Main(string[] args) {
			// Any other argument count, or an empty argument, exits without sending anything.
			if (args.Length == 1 && !String.IsNullOrEmpty(args[0])) {
				string streamKey = GetYoutubeLiveStreamDetails(args[0]);

				YoutubeMessageData ytmd = new YoutubeMessageData();

				Int32 size = Marshal.SizeOf(ytmd);
				IntPtr pointer = Marshal.AllocCoTaskMem(size);

				ytmd.id = 0;
				ytmd.arguments = streamKey;

				// fDeleteOld is false because the block is freshly allocated and holds no earlier
				// structure.
				Marshal.StructureToPtr(ytmd, pointer, false);

				SendMessageToCN(new COPYDATASTRUCT() {
					dwData = IntPtr.Zero,
					cbData = size,
					lpData = pointer
				});
			}
		}

		private static void SendMessageToCN(COPYDATASTRUCT cds) {
			IntPtr strPtr = Marshal.AllocCoTaskMem(Marshal.SizeOf(cds));
			Marshal.StructureToPtr(cds, strPtr, true);

			IntPtr windowHandle = FindWindow("CNEventWindowClass", "LANLETRA:CCC-AEMCapturingWindow");
			// SendMessage waits until the receiving window has handled the message, so both
			// buffers can be freed right after it returns.
			SendMessage(windowHandle, WM_COPYDATA, CN_MSGID, strPtr);

			// Frees the payload allocated in Main, so callers must not use lpData after this call.
			Marshal.FreeCoTaskMem(cds.lpData);
			Marshal.FreeCoTaskMem(strPtr);
		}

		private static string GetYoutubeLiveStreamDetails(string refreshToken) {
			string stream = String.Empty;
			Assembly assembly = Assembly.GetExecutingAssembly();

			try {

				ClientSecrets secrets = new ClientSecrets {
					ClientId = Decrypt(Properties.Resources.ID1, new ClientSecrets().GetType().ToString()),
					ClientSecret = Decrypt(Properties.Resources.ID2, new ClientSecrets().GetType().ToString())
				};

				TokenResponse token = new TokenResponse {
					RefreshToken = refreshToken
				};

				var credentials = new UserCredential(new GoogleAuthorizationCodeFlow(
					new EndpointInitializer(Properties.Settings.Default.TokenServerUrl) {
						ClientSecrets = secrets
					}), "user", token);

				var youtube = new YouTubeService(new BaseClientService.Initializer() {
					HttpClientInitializer = credentials,
					ApplicationName = "ReLive",
					BaseUri = Properties.Settings.Default.ApiBaseUri
				});

				// Asks only for the account's own currently active broadcasts, and the first one
				// returned is used.
				var liveBroadcast = youtube.LiveBroadcasts.List("id,snippet,contentDetails");
				liveBroadcast.Mine = true;
				liveBroadcast.BroadcastType = LiveBroadcastsResource.ListRequest.BroadcastTypeEnum.ActiveEvent;

				var activeBroadcastResponse = liveBroadcast.Execute();

				// With no active broadcast, stream stays empty and an empty string is sent.
				if (activeBroadcastResponse.Items.Count > 0) {
					var broadcast = activeBroadcastResponse.Items[0];

					var liveStream = youtube.LiveStreams.List("cdn");
					liveStream.Id = broadcast.ContentDetails.BoundStreamId;

					var liveStreamResponse = liveStream.Execute();

					if (liveStreamResponse.Items.Count > 0) {
						currentStream = liveStreamResponse.Items[0];
					}

					if (currentStream != null) {
						// The two values are joined by '&', so address A and name B give "A&B".
						stream = $"{currentStream.Cdn.IngestionInfo.IngestionAddress}&{currentStream.Cdn.IngestionInfo.StreamName}";
					} else {
						stream = $"Error: Failed to obtain the live stream";
					}
				}
			} catch (Exception ex) {
				// Failures are returned as text starting with "Error:" rather than thrown, so Main
				// sends them just like a stream key.
				currentStream = null;
				stream = $"Error: {ex.Message}";
			}

			return stream;
		}

		public static String Decrypt(String encryptedString, String rfcPassword) {
			int lastDot = rfcPassword.LastIndexOf('.');
			// Keeps only the text after the last dot, so "A.B.C" becomes "C". With no dot, lastDot
			// is -1 and the whole string is kept.
			rfcPassword = rfcPassword.Substring(lastDot + 1, rfcPassword.Length - (lastDot + 1));

			// Spaces are turned back into '+' before Base64 decoding.
			encryptedString = encryptedString.Replace(" ", "+");
			byte[] cipherBytes = Convert.FromBase64String(encryptedString);

			using (Aes aes = Aes.Create()) {
				var rgb = new Rfc2898DeriveBytes(rfcPassword, new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 });
				// Key and IV are read in order from the same derived byte stream, first 32 bytes
				// and then the next 16.
				aes.Key = rgb.GetBytes(32);
				aes.IV = rgb.GetBytes(16);

				using (MemoryStream ms = new MemoryStream()) {
					using (CryptoStream cs = new CryptoStream(ms, aes.CreateDecryptor(), CryptoStreamMode.Write)) {
						cs.Write(cipherBytes, 0, cipherBytes.Length);
						cs.Close();
					}
					// The decrypted bytes are read as UTF-16 text.
					encryptedString = Encoding.Unicode.GetString(ms.ToArray());
				}
			}
			return encryptedString;
		}
	}
}
