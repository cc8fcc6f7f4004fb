namespace Dravirix.Maps.MapControl.Forms.Core
{
	using System.Collections.Generic;

	/// <summary>
	/// One credit line shown by the map view, with spans of its text that open a web address.
	/// Two attributions are equal when their text is equal.
	/// </summary>
	public class Attribution
	{
		private string myText;

		private List<Link> myLinks;

		/// <summary>
		/// Creates an attribution from plain text with no links.
		/// </summary>
		public Attribution(string text)
		{
			myText = text;

			myLinks = new List<Link>();
		}

		/// <summary>
		/// The credit text.
		/// </summary>
		public string Text
		{
			get { return myText; }
		}

		/// <summary>
		/// The clickable spans of the text; starts empty.
		/// </summary>
		public List<Link> Links
		{
			get { return myLinks; }
		}

		/// <summary>
		/// Lets a plain string stand where an attribution is expected.
		/// </summary>
		public static implicit operator Attribution(string text)
		{
			return new Attribution(text);
		}

		public override bool Equals(object obj)
		{
			var other = obj as Attribution;

			return other != null && other.myText == myText;
		}

		public override int GetHashCode()
		{
			return myText == null ? 0 : myText.GetHashCode();
		}

		public override string ToString()
		{
			return myText;
		}

		/// <summary>
		/// A span of the attribution text, given by its first character and length, that opens
		/// the web address when clicked.
		/// </summary>
		public class Link
		{
			private byte myStart;

			private byte myLength;

			private string myUrl;

			public Link(byte start, byte length, string url)
			{
				myStart = start;

				myLength = length;

				myUrl = url;
			}

			public byte Start
			{
				get { return myStart; }
			}

			public byte Length
			{
				get { return myLength; }
			}

			public string Url
			{
				get { return myUrl; }
			}
		}
	}
}
