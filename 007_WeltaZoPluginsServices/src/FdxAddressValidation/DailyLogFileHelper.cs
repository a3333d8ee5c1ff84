/*
 * Appends raw text to a per-day log file under Log\Fdx in the application base directory. It also
 * offers two helpers that flatten XML or plain text onto one line before it is logged.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Linq;

namespace WeltaZo.Plugins.Services.FdxAddressValidation
{
	internal sealed class DailyLogFileHelper
	{
		private static readonly object fileLock = new object();

		private static FileInfo LogFile
		{
			get
			{
				// The name is the day of the year padded to three digits, so day 36 gives
				// 036.fws-av-api.log.
				var filename = string.Format($"{DateTime.Today.DayOfYear:000}.fws-av-api.log");
				var fileFullPath = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Log\Fdx"), filename);
				return new FileInfo(fileFullPath);
			}
		}

		public static void Append(string rawMessage)
		{
			// The static lock makes appends take turns within this process only.
			lock (fileLock)
			{
				if (!LogFile.Directory.Exists)
					Directory.CreateDirectory(LogFile.Directory.FullName);

				File.AppendAllText(LogFile.FullName, rawMessage);
			}
		}

		public static string LinearizeXmlContent(string xml)
		{
			try
			{
				var doc = XDocument.Parse(xml);
				var settings = new XmlWriterSettings() { OmitXmlDeclaration = true, Indent = false, NewLineHandling = NewLineHandling.None };
				using (var stringWriter = new StringWriter())
				using (var xmlWriter = XmlWriter.Create(stringWriter, settings))
				{
					doc.Save(xmlWriter);
					xmlWriter.Flush();
					var result = stringWriter.ToString();
					return result;
				}
			}
			catch
			{
				// Input that does not parse as XML is returned unchanged.
				return xml;
			}
		}

		public static string StripNewLine(string text)
		{
			char[] chars = new char[text.Length];
			int i = 0;
			for (int j = 0; j < text.Length; j++)
			{
				char c = text[j];
				switch (c)
				{
					case '\n':
						continue;
					case '\r':
						continue;
				}
				chars[i++] = c;
			}
			// Only the first i slots hold kept characters.
			return new string(chars, 0, i);
		}
	}
}
