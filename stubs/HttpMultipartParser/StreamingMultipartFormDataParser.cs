// Stands in for StreamingMultipartFormDataParser of the third-party HttpMultipartParser library,
// whose other four files stand in WebService/src/HttpMultipartParser. It is compiled into
// WebService.Core beside them (they call each other). It reads a multipart/form-data body, hands
// each plain field to ParameterHandler and each file, in pieces of at most binaryBufferSize
// bytes, to FileHandler, then calls StreamClosedHandler at the file's end.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace HttpMultipartParser
{
	/// <summary>
	/// Run looks through the body held in memory, using IndexOf, for each delimiter that comes
	/// after a CRLF. It stops at the closing "--" and gives HandlePart the header text and data
	/// range of each part. A boundary that can't be found, or headers or a part that never end,
	/// throws MultipartParseException.
	/// </summary>
	public delegate void ParameterDelegate(ParameterPart part);

	public delegate void FileStreamDelegate(string name, string fileName, string contentType, string contentDisposition, byte[] buffer, int bytes);

	public delegate void StreamClosedDelegate();

	public class StreamingMultipartFormDataParser
	{
		readonly Stream stream;
		readonly Encoding encoding;
		readonly int binaryBufferSize;
		string boundary;

		public StreamingMultipartFormDataParser(Stream stream, string boundary, Encoding encoding, int binaryBufferSize)
		{
			this.stream = stream;
			this.boundary = boundary;
			this.encoding = encoding ?? Encoding.UTF8;
			this.binaryBufferSize = binaryBufferSize > 0 ? binaryBufferSize : 4096;
		}

		public ParameterDelegate ParameterHandler { get; set; }
		public FileStreamDelegate FileHandler { get; set; }
		public StreamClosedDelegate StreamClosedHandler { get; set; }

		public void Run()
		{
			byte[] body;
			using (MemoryStream ms = new MemoryStream())
			{
				// The whole body is copied into memory before any part is handled, unlike the
				// library's parser, which reads the stream in buffers as it goes.
				stream.CopyTo(ms);
				body = ms.ToArray();
			}

			// Without a given boundary, the body's first line ("--boundary") names it.
			if (string.IsNullOrEmpty(boundary))
			{
				int eol = IndexOf(body, new byte[] { 13, 10 }, 0);
				if (eol < 2 || body[0] != '-' || body[1] != '-') throw new MultipartParseException("Unable to determine boundary.");
				boundary = Encoding.ASCII.GetString(body, 2, eol - 2);
			}

			byte[] delimiter = Encoding.ASCII.GetBytes("--" + boundary);
			byte[] headerEnd = { 13, 10, 13, 10 };
			int pos = IndexOf(body, delimiter, 0);
			if (pos < 0) throw new MultipartParseException("Boundary not found.");

			while (true)
			{
				pos += delimiter.Length;
				if (pos + 1 < body.Length && body[pos] == '-' && body[pos + 1] == '-') return;
				int headersStart = pos + 2;
				int dataStart = IndexOf(body, headerEnd, headersStart);
				if (dataStart < 0) throw new MultipartParseException("Part headers not terminated.");
				string headers = encoding.GetString(body, headersStart, dataStart - headersStart);
				dataStart += headerEnd.Length;

				int next = IndexOf(body, Concat(new byte[] { 13, 10 }, delimiter), dataStart);
				if (next < 0) throw new MultipartParseException("Part not terminated by the boundary.");
				HandlePart(headers, body, dataStart, next - dataStart);
				pos = next + 2;
			}
		}

		void HandlePart(string headers, byte[] body, int start, int length)
		{
			string disposition = "form-data", contentType = "text/plain";
			Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			foreach (string line in headers.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries))
			{
				int colon = line.IndexOf(':');
				if (colon < 0) continue;
				string key = line.Substring(0, colon).Trim();
				string value = line.Substring(colon + 1).Trim();
				if (key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase))
				{
					contentType = value;
				}
				else if (key.Equals("Content-Disposition", StringComparison.OrdinalIgnoreCase))
				{
					string[] pieces = value.Split(';');
					disposition = pieces[0].Trim();
					for (int i = 1; i < pieces.Length; i++)
					{
						int eq = pieces[i].IndexOf('=');
						if (eq > 0) values[pieces[i].Substring(0, eq).Trim()] = pieces[i].Substring(eq + 1).Trim().Trim('"');
					}
				}
			}

			string name, fileName;
			values.TryGetValue("name", out name);
			if (values.TryGetValue("filename", out fileName))
			{
				if (FileHandler == null) return;
				for (int off = 0; off < length || off == 0; off += binaryBufferSize)
				{
					int n = Math.Min(binaryBufferSize, length - off);
					byte[] buffer = new byte[binaryBufferSize];
					Buffer.BlockCopy(body, start + off, buffer, 0, n);
					FileHandler(name ?? "", fileName, contentType, disposition, buffer, n);
				}
				if (StreamClosedHandler != null) StreamClosedHandler();
			}
			else if (ParameterHandler != null)
			{
				ParameterHandler(new ParameterPart(name ?? "", encoding.GetString(body, start, length)));
			}
		}

		static byte[] Concat(byte[] a, byte[] b)
		{
			byte[] r = new byte[a.Length + b.Length];
			Buffer.BlockCopy(a, 0, r, 0, a.Length);
			Buffer.BlockCopy(b, 0, r, a.Length, b.Length);
			return r;
		}

		static int IndexOf(byte[] data, byte[] pattern, int start)
		{
			for (int i = start; i <= data.Length - pattern.Length; i++)
			{
				int j = 0;
				while (j < pattern.Length && data[i + j] == pattern[j]) j++;
				if (j == pattern.Length) return i;
			}
			return -1;
		}
	}
}
