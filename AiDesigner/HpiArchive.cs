/*
 * Calls native Hpiutil.dll functions to copy unit, map and AI script entries out of archives into
 * folders under the user's application-data SAID2 directory, and to build new archives from local
 * files. Each reading method opens a handle, walks the entries by feeding the value returned by
 * GetArchiveFiles back into the next call until it returns 0, filters names by substring and
 * extension, then closes the handle. Extraction targets keep the text after an entry's first
 * backslash and must pass StaysInside before ExtractFile runs. Extracted maps are registered with
 * the AiDesign given to the constructor, when there is one.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;

namespace AiDesigner
{
	internal class HpiArchive
	{
		/// <summary>
		/// Names are marshalled as ANSI strings; each StringBuilder is a writable buffer the native
		/// side can fill, which is how GetArchiveFiles hands back an entry name.
		/// </summary>
		[DllImport("Hpiutil.dll", EntryPoint = "HPIOpen",
			CharSet = CharSet.Ansi)]
		public static extern IntPtr OpenArchive(string fileName);
		[DllImport("Hpiutil.dll", EntryPoint = "HPIClose",
			CharSet = CharSet.Ansi)]
		public static extern int CloseArchive(IntPtr archive);
		[DllImport("Hpiutil.dll", EntryPoint = "HPIGetFiles",
			CharSet = CharSet.Ansi)]
		public static extern int GetArchiveFiles(IntPtr archive, int next, StringBuilder name, out uint type, out uint size);
		[DllImport("Hpiutil.dll", EntryPoint = "HPIExtractFile",
			CharSet = CharSet.Ansi)]
		public static extern int ExtractFile(IntPtr archive, StringBuilder fileName, StringBuilder targetName);
		[DllImport("Hpiutil.dll", EntryPoint = "HPICreate",
			CharSet = CharSet.Ansi)]
		public static extern IntPtr CreateArchive(StringBuilder fileName, IntPtr callback);
		[DllImport("Hpiutil.dll", EntryPoint = "HPIAddFile",
			CharSet = CharSet.Ansi)]
		public static extern int AddFile(IntPtr archive, StringBuilder targetName, StringBuilder fileName);
		[DllImport("Hpiutil.dll", EntryPoint = "HPIPackArchive",
			CharSet = CharSet.Ansi)]
		public static extern int PackArchive(IntPtr archive, IntPtr callback);
		/// <summary>
		/// Receives maps found by ExtractUnitsAndMaps; it is null after the parameterless
		/// constructor, and maps are then extracted but not registered.
		/// </summary>
		private AiDesign aiDesign;
		/// <summary>
		/// ReadArchiveEntries raises both events with the entry name as sender and null event
		/// arguments.
		/// </summary>
		internal event EventHandler ArchiveEntryFound;
		internal event EventHandler ArchiveEntryListed;
		internal HpiArchive ( )
		{
		}
		internal HpiArchive ( AiDesign design )
		{
			this.aiDesign = design;
		}
		/// <summary>
		/// Creates an archive at archivePath holding one entry copied from sourceFile; for aiName
		/// "Rush" that entry is ai\Rush.txt.
		/// </summary>
		internal void PackAiText ( string archivePath, string sourceFile, string aiName )
		{
			StringBuilder stringBuilder = new StringBuilder(archivePath);
			StringBuilder stringBuilder2 = new StringBuilder(sourceFile);
			StringBuilder stringBuilder3 = new StringBuilder(string.Format("ai\\{0}.txt", aiName));
			IntPtr intPtr = HpiArchive.CreateArchive(stringBuilder, System.IntPtr.Zero);
			HpiArchive.AddFile(intPtr, stringBuilder3, stringBuilder2);
			HpiArchive.PackArchive(intPtr, IntPtr.Zero);
		}
		internal void ExtractUnitsAndMaps ( string archivePath )
		{
			IntPtr intPtr = HpiArchive.OpenArchive(archivePath);
			StringBuilder stringBuilder = new StringBuilder(256);
			uint type = 0u;
			uint size = 0u;
			int next = 0;
			// Both folders are created before the loop because ExtractFile writes straight into
			// them.
			string unitsFolder = string.Format("{0}\\SAID2\\Units\\", Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData));
			string mapsFolder = string.Format("{0}\\SAID2\\Maps\\", Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData));
			if ( !Directory.Exists ( unitsFolder ) )
			{
				Directory.CreateDirectory ( unitsFolder );
			}
			if ( !Directory.Exists ( mapsFolder ) )
			{
				Directory.CreateDirectory ( mapsFolder );
			}
			// The first call passes 0 to start the listing, and 0 coming back ends it.
			next = HpiArchive.GetArchiveFiles(intPtr, next, stringBuilder, out type, out size);
			while ( next != 0 )
			{
				string target = "";
				StringBuilder stringBuilder2 = null;
				StringBuilder stringBuilder3 = null;
				// Case is ignored: only .pcx and .fbi entries whose names contain "units" or
				// "unitpics" go to the units folder.
				if ( stringBuilder.ToString().ToLower().Contains("units") || stringBuilder.ToString().ToLower().Contains("unitpics") )
				{
					if ( stringBuilder.ToString().ToLower().EndsWith(".pcx") || stringBuilder.ToString().ToLower().EndsWith(".fbi") )
					{
						// The lookbehind keeps everything after the first backslash, so
						// "units\tank.fbi" becomes tank.fbi while "a\b\c.fbi" keeps b\c.fbi.
						target = string.Format("{0}\\{1}", unitsFolder, Regex.Match(stringBuilder.ToString(), "(?<=\\\\).+").Value);
						stringBuilder2 = new StringBuilder(target);
						if ( HpiArchive.StaysInside ( unitsFolder, target ) )
						{
							HpiArchive.ExtractFile(intPtr, stringBuilder, stringBuilder2);
						}
					}
				}
				// The name must contain "maps" and end in "ota". AddMap receives the extracted
				// copy's path and the source archive.
				if ( stringBuilder.ToString().ToLower().Contains("maps") && stringBuilder.ToString().ToLower().EndsWith("ota") )
				{
					target = string.Format("{0}\\{1}", mapsFolder, Regex.Match(stringBuilder.ToString(), "(?<=\\\\).+").Value);
					stringBuilder3 = new StringBuilder(target);
					if ( HpiArchive.StaysInside ( mapsFolder, target ) )
					{
						HpiArchive.ExtractFile(intPtr, stringBuilder, stringBuilder3);
						if ( this.aiDesign != null )
						{
							this.aiDesign.AddMap ( stringBuilder3.ToString(), archivePath );
						}
					}
				}
				next = HpiArchive.GetArchiveFiles(intPtr, next, stringBuilder, out type, out size);
			}
			HpiArchive.CloseArchive(intPtr);
		}
		/// <summary>
		/// Returns true once at least one matching .txt entry has passed the containment check and
		/// been handed to ExtractFile; ExtractFile's own return value does not change it.
		/// </summary>
		internal bool ExtractAiScripts ( string archivePath )
		{
			IntPtr intPtr = HpiArchive.OpenArchive(archivePath);
			StringBuilder stringBuilder = new StringBuilder(256);
			uint type = 0u;
			uint size = 0u;
			int next = 0;
			bool result = false;
			string aiFolder = string.Format("{0}\\SAID2\\Ai\\", System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData));
			// The AI folder is wiped and recreated, so scripts from an earlier archive never mix
			// with this one's.
			if ( Directory.Exists(aiFolder) )
			{
				Directory.Delete(aiFolder, true);
			}
			Directory.CreateDirectory(aiFolder);
			next = HpiArchive.GetArchiveFiles(intPtr, next, stringBuilder, out type, out size);
			while ( next != 0 )
			{
				// Any entry qualifies if its lowercased name contains "ai" anywhere and ends in
				// .txt.
				if ( stringBuilder.ToString().ToLower().Contains("ai") && stringBuilder.ToString().ToLower().EndsWith(".txt") )
				{
					string target = string.Format("{0}\\{1}", aiFolder, Regex.Match (stringBuilder.ToString(), "(?<=\\\\).+").Value);
					StringBuilder stringBuilder2 = new StringBuilder(target);
					if ( HpiArchive.StaysInside ( aiFolder, target ) )
					{
						HpiArchive.ExtractFile (intPtr, stringBuilder, stringBuilder2);
						result = true;
					}
				}
				next = HpiArchive.GetArchiveFiles(intPtr, next, stringBuilder, out type, out size);
			}
			HpiArchive.CloseArchive(intPtr);
			return result;
		}
		/// <summary>
		/// Whether a target built from an entry's name stays inside the folder once its ".." segments
		/// are resolved. Both paths separate folders with \, which counts as a separator on any system.
		/// </summary>
		static bool StaysInside ( string folder, string target )
		{
			// Both paths end up absolute. Because the folder keeps its trailing separator, a
			// sibling such as ...\SAID2\AiOld\x.txt fails the ordinal prefix test, while
			// ...\SAID2\Ai\x.txt passes.
			string fullTarget = Path.GetFullPath ( target.Replace ( '\\', Path.DirectorySeparatorChar ) );
			return fullTarget.StartsWith ( Path.GetFullPath ( folder.Replace ( '\\', Path.DirectorySeparatorChar ) ), StringComparison.Ordinal );
		}
		internal void ReadArchiveEntries ( string archivePath )
		{
			IntPtr intPtr = HpiArchive.OpenArchive(archivePath);
			StringBuilder stringBuilder = new StringBuilder(256);
			uint type = 0u;
			uint size = 0u;
			int next = 0;
			next = HpiArchive.GetArchiveFiles(intPtr, next, stringBuilder, out type, out size);
			while ( next != 0 )
			{
				EventHandler eventHandler = this.ArchiveEntryFound;
				EventHandler eventHandler2 = this.ArchiveEntryListed;
				// Both events fire only for entries reported with type 0; other entries are
				// skipped but still advance the cursor.
				if (eventHandler != null && type == 0u)
				{
					this.ArchiveEntryFound.Invoke(stringBuilder.ToString(), null);
				}
				if (eventHandler2 != null && type == 0u)
				{
					this.ArchiveEntryListed.Invoke(stringBuilder.ToString(), null);
				}
				next = HpiArchive.GetArchiveFiles(intPtr, next, stringBuilder, out type, out size);
			}
			HpiArchive.CloseArchive(intPtr);
		}
		/// <summary>
		/// Opens the archive for this single extraction and returns the native result code
		/// unchanged.
		/// </summary>
		public int ExtractArchiveFile ( string archivePath, StringBuilder fileName, StringBuilder targetName )
		{
			IntPtr intPtr = HpiArchive.OpenArchive(archivePath);
			int result = HpiArchive.ExtractFile(intPtr, fileName, targetName);
			HpiArchive.CloseArchive(intPtr);
			return result;
		}
		/// <summary>
		/// Builds AiDesigner2.ufo in the game directory, bundling the AI script with renamed copies
		/// of the chosen map. The order is: extract the .tnt, copy the .ota, rewrite the .ota, then
		/// pack all three. A blank .ota throws before any archive is created.
		/// </summary>
		internal void PreparePlayTest ( UnitRecord mapTest )
		{
			IntPtr intPtr = HpiArchive.OpenArchive(mapTest.ArchiveFileName);
			// For InGameName "Lake", this reads maps\Lake.tnt and writes AI Designer - Lake.tnt
			// and AI Designer - Lake.ota into the maps folder. The same names then go under Maps\
			// in the new archive.
			string tntName = string.Format("maps\\{0}.tnt", mapTest.InGameName);
			StringBuilder fileToExtractFrom = new StringBuilder(tntName);
			string mapsFolder = string.Format("{0}\\SAID2\\Maps\\", Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData));
			string aiFile = string.Format("{0}\\AI\\\\aidesigner2.txt", Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData));
			string tntCopy = string.Format("{0}\\AI Designer - {1}.tnt", mapsFolder, mapTest.InGameName);
			string otaCopy = string.Format("{0}\\AI Designer - {1}.ota", mapsFolder, mapTest.InGameName);
			string input = "";
			if (!System.IO.Directory.Exists(mapsFolder))
			{
				System.IO.Directory.CreateDirectory(mapsFolder);
			}
			StringBuilder tntToExtractTo = new StringBuilder(tntCopy);
			HpiArchive.ExtractFile ( intPtr, fileToExtractFrom, tntToExtractTo );
			HpiArchive.CloseArchive(intPtr);
			File.Copy(mapTest.MapFileName, otaCopy, true);
			using ( StreamReader streamReader = File.OpenText ( otaCopy ) )
			{
				input = streamReader.ReadToEnd();
			}
			if ( input.Trim().Length != 0 )
			{
				// Every aiprofile value, including an empty one, becomes aidesigner2:
				// aiprofile=hard; turns into aiprofile=aidesigner2;. Replace swaps every identical
				// copy, so later duplicate matches find nothing left to change.
				string pattern = "aiprofile=[^;]*;";
				string matchValue = "";
				MatchCollection matches = Regex.Matches ( input, pattern );
				foreach ( Match match in matches )
				{
					matchValue = match.Value;
					if ( matchValue.Trim().Length > 0 )
					{
						input = input.Replace ( matchValue, "aiprofile=aidesigner2;" );
					}
				}
				// The + needs at least one character, so an empty useonlyunits=; is left alone.
				// Otherwise the first value found is cleared wherever that exact text appears.
				pattern = "useonlyunits=[^;]+;";
				matchValue = Regex.Match ( input, pattern ).Value;
				if ( matchValue.Trim().Length > 0 )
				{
					input = input.Replace ( matchValue, "useonlyunits=;" );
				}
				// The match ignores case but the replacement is upper case, so SchemaCount=4;
				// becomes SCHEMACOUNT=1;.
				pattern = "schemacount=[^;]+;";
				matchValue = Regex.Match ( input, pattern, RegexOptions.IgnoreCase).Value;
				if ( matchValue.Trim().Length > 0 )
				{
					input = input.Replace(matchValue, "SCHEMACOUNT=1;");
				}
				File.WriteAllText(otaCopy, input);
			}
			else
			{
				throw new Exception(string.Format("Unable to prepare the play test for {0}.", mapTest.InGameName));
			}

			StringBuilder archiveFileName = new StringBuilder(string.Format("{0}\\AiDesigner2.ufo", mapTest.GameDirectory));
			StringBuilder aiSource = new StringBuilder(aiFile);
			StringBuilder aiEntry = new StringBuilder ( "AI\\aidesigner2.txt" );
			StringBuilder tntEntry = new StringBuilder(string.Format("Maps\\AI Designer - {0}.tnt", mapTest.InGameName));
			StringBuilder tntSource = new StringBuilder(tntCopy);
			StringBuilder otaSource = new StringBuilder(otaCopy);
			StringBuilder otaEntry = new StringBuilder(string.Format("Maps\\AI Designer - {0}.ota", mapTest.InGameName));
			IntPtr intPtr2 = HpiArchive.CreateArchive(archiveFileName, IntPtr.Zero);
			HpiArchive.AddFile(intPtr2, aiEntry, aiSource);
			HpiArchive.AddFile(intPtr2, tntEntry, tntSource);
			HpiArchive.AddFile(intPtr2, otaEntry, otaSource);
			HpiArchive.PackArchive(intPtr2, IntPtr.Zero);
		}
	}
}
