using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;

namespace AiDesigner
{
	internal class HpiArchive
	{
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
		private AiDesign aiDesign;
		internal event EventHandler ArchiveEntryFound;
		internal event EventHandler ArchiveEntryListed;
		internal HpiArchive ( )
		{
		}
		internal HpiArchive ( AiDesign design )
		{
			this.aiDesign = design;
		}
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
			uint num = 0u;
			uint num2 = 0u;
			int num3 = 0;
			string text = string.Format("{0}\\SAID2\\Units\\", Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData));
			string text2 = string.Format("{0}\\SAID2\\Maps\\", Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData));
			if ( !Directory.Exists ( text ) )
			{
				Directory.CreateDirectory ( text );
			}
			if ( !Directory.Exists ( text2 ) )
			{
				Directory.CreateDirectory ( text2 );
			}
			num3 = HpiArchive.GetArchiveFiles(intPtr, num3, stringBuilder, out num, out num2);
			while ( num3 != 0 )
			{
				string text3 = "";
				StringBuilder stringBuilder2 = null;
				StringBuilder stringBuilder3 = null;
				if ( stringBuilder.ToString().ToLower().Contains("units") || stringBuilder.ToString().ToLower().Contains("unitpics") )
				{
					if ( stringBuilder.ToString().ToLower().EndsWith(".pcx") || stringBuilder.ToString().ToLower().EndsWith(".fbi") )
					{
						text3 = string.Format("{0}\\{1}", text, Regex.Match(stringBuilder.ToString(), "(?<=\\\\).+").Value);
						stringBuilder2 = new StringBuilder(text3);
						if ( HpiArchive.StaysInside ( text, text3 ) )
						{
							HpiArchive.ExtractFile(intPtr, stringBuilder, stringBuilder2);
						}
					}
				}
				if ( stringBuilder.ToString().ToLower().Contains("maps") && stringBuilder.ToString().ToLower().EndsWith("ota") )
				{
					text3 = string.Format("{0}\\{1}", text2, Regex.Match(stringBuilder.ToString(), "(?<=\\\\).+").Value);
					stringBuilder3 = new StringBuilder(text3);
					if ( HpiArchive.StaysInside ( text2, text3 ) )
					{
						HpiArchive.ExtractFile(intPtr, stringBuilder, stringBuilder3);
						if ( this.aiDesign != null )
						{
							this.aiDesign.AddMap ( stringBuilder3.ToString(), archivePath );
						}
					}
				}
				num3 = HpiArchive.GetArchiveFiles(intPtr, num3, stringBuilder, out num, out num2);
			}
			HpiArchive.CloseArchive(intPtr);
		}
		internal bool ExtractAiScripts ( string archivePath )
		{
			IntPtr intPtr = HpiArchive.OpenArchive(archivePath);
			StringBuilder stringBuilder = new StringBuilder(256);
			uint num = 0u;
			uint num2 = 0u;
			int num3 = 0;
			bool result = false;
			string text = string.Format("{0}\\SAID2\\Ai\\", System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData));
			if ( Directory.Exists(text) )
			{
				Directory.Delete(text, true);
			}
			Directory.CreateDirectory(text);
			num3 = HpiArchive.GetArchiveFiles(intPtr, num3, stringBuilder, out num, out num2);
			while ( num3 != 0 )
			{
				if ( stringBuilder.ToString().ToLower().Contains("ai") && stringBuilder.ToString().ToLower().EndsWith(".txt") )
				{
					string text2 = string.Format("{0}\\{1}", text, Regex.Match (stringBuilder.ToString(), "(?<=\\\\).+").Value);
					StringBuilder stringBuilder2 = new StringBuilder(text2);
					if ( HpiArchive.StaysInside ( text, text2 ) )
					{
						HpiArchive.ExtractFile (intPtr, stringBuilder, stringBuilder2);
						result = true;
					}
				}
				num3 = HpiArchive.GetArchiveFiles(intPtr, num3, stringBuilder, out num, out num2);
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
			string fullTarget = Path.GetFullPath ( target.Replace ( '\\', Path.DirectorySeparatorChar ) );
			return fullTarget.StartsWith ( Path.GetFullPath ( folder.Replace ( '\\', Path.DirectorySeparatorChar ) ), StringComparison.Ordinal );
		}
		internal void ReadArchiveEntries ( string archivePath )
		{
			IntPtr intPtr = HpiArchive.OpenArchive(archivePath);
			StringBuilder stringBuilder = new StringBuilder(256);
			uint num = 0u;
			uint num2 = 0u;
			int num3 = 0;
			num3 = HpiArchive.GetArchiveFiles(intPtr, num3, stringBuilder, out num, out num2);
			while ( num3 != 0 )
			{
				EventHandler eventHandler = this.ArchiveEntryFound;
				EventHandler eventHandler2 = this.ArchiveEntryListed;
				if (eventHandler != null && num == 0u)
				{
					this.ArchiveEntryFound.Invoke(stringBuilder.ToString(), (EventArgs)null);
				}
				if (eventHandler2 != null && num == 0u)
				{
					this.ArchiveEntryListed.Invoke(stringBuilder.ToString(), (EventArgs)null);
				}
				num3 = HpiArchive.GetArchiveFiles(intPtr, num3, stringBuilder, out num, out num2);
			}
			HpiArchive.CloseArchive(intPtr);
		}
		public int ExtractArchiveFile ( string archivePath, StringBuilder fileName, StringBuilder targetName )
		{
			IntPtr intPtr = HpiArchive.OpenArchive(archivePath);
			new StringBuilder(256);
			int result = 0;
			result = HpiArchive.ExtractFile(intPtr, fileName, targetName);
			HpiArchive.CloseArchive(intPtr);
			return result;
		}
		internal void PreparePlayTest ( UnitRecord mapTest )
		{
			IntPtr intPtr = HpiArchive.OpenArchive(mapTest.ArchiveFileName);
			string text = string.Format("maps\\{0}.tnt", mapTest.InGameName);
			StringBuilder fileToExtractFrom = new StringBuilder(text);
			string text2 = string.Format("{0}\\SAID2\\Maps\\", Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData));
			string text3 = string.Format("{0}\\AI\\\\aidesigner2.txt", Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData));
			string text4 = string.Format("{0}\\AI Designer - {1}.tnt", text2, mapTest.InGameName);
			string text5 = string.Format("{0}\\AI Designer - {1}.ota", text2, mapTest.InGameName);
			string input = "";
			if (!System.IO.Directory.Exists(text2))
			{
				System.IO.Directory.CreateDirectory(text2);
			}
			StringBuilder tntToExtractTo = new StringBuilder(text4);
			HpiArchive.ExtractFile ( intPtr, fileToExtractFrom, tntToExtractTo );
			HpiArchive.CloseArchive(intPtr);
			File.Copy(mapTest.MapFileName, text5, true);
			using ( StreamReader streamReader = File.OpenText ( text5 ) )
			{
				input = streamReader.ReadToEnd();
			}
			if ( input.Trim().Length != 0 )
			{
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
				pattern = "useonlyunits=[^;]+;";
				matchValue = Regex.Match ( input, pattern ).Value;
				if ( matchValue.Trim().Length > 0 )
				{
					input = input.Replace ( matchValue, "useonlyunits=;" );
				}
				pattern = "schemacount=[^;]+;";
				matchValue = Regex.Match ( input, pattern, RegexOptions.IgnoreCase).Value;
				if ( matchValue.Trim().Length > 0 )
				{
					input = input.Replace(matchValue, "SCHEMACOUNT=1;");
				}
				File.WriteAllText(text5, input);
			}
			else
			{
				throw new Exception(string.Format("Unable to prepare the play test for {0}.", mapTest.InGameName));
			}

			StringBuilder archiveFileName = new StringBuilder(string.Format("{0}\\AiDesigner2.ufo", mapTest.GameDirectory));
			StringBuilder fileFolderName = new StringBuilder(text3);
			StringBuilder fileToCreate = new StringBuilder ( "AI\\aidesigner2.txt" );
			StringBuilder destinationTargetFileName = new StringBuilder(string.Format("Maps\\AI Designer - {0}.tnt", mapTest.InGameName));
			StringBuilder targetFileName = new StringBuilder(text4);
			StringBuilder destinationTargetFileName2 = new StringBuilder(text5);
			StringBuilder destinationTargetFileName3 = new StringBuilder(string.Format("Maps\\AI Designer - {0}.ota", mapTest.InGameName));
			IntPtr intPtr2 = HpiArchive.CreateArchive(archiveFileName, IntPtr.Zero);
			HpiArchive.AddFile(intPtr2, fileToCreate, fileFolderName);
			HpiArchive.AddFile(intPtr2, destinationTargetFileName, targetFileName);
			HpiArchive.AddFile(intPtr2, destinationTargetFileName3, destinationTargetFileName2);
			HpiArchive.PackArchive(intPtr2, IntPtr.Zero);
		}
	}
}
