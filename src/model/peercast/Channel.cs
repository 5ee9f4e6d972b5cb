/*
 * Turns a channel XML element into read-only fields. These hold the channel's own attributes, a
 * Relay built from its relay child and a Track built from its track child. The parameterless
 * constructors give an empty placeholder whose strings are all empty and whose relay status is
 * ERROR.
 */
using System;
using System.Xml.Linq;

namespace pecastarter.model.peercast {
	public class Channel {
		public class Track {
			public readonly string title;
			public readonly string artist;
			public readonly string album;
			public readonly string genre;
			public readonly string contact;

			public Track() {
				title = "";
				artist = "";
				album = "";
				genre = "";
				contact = "";
			}

			/// <summary>
			/// Each attribute must be present. Attribute returns null for a missing one, so reading
			/// Value then throws NullReferenceException.
			/// </summary>
			public Track(XElement track) {
				title = track.Attribute("title").Value;
				artist = track.Attribute("artist").Value;
				album = track.Attribute("album").Value;
				genre = track.Attribute("genre").Value;
				contact = track.Attribute("contact").Value;
			}
		}

		public class Relay {
			public readonly common.Status status;
			public Relay() {
				status = common.Status.ERROR;
			}
			
			public Relay(XElement relay) {
				// Enum.Parse needs the text to match a Status member name exactly, since it is
				// case-sensitive here, and throws ArgumentException otherwise.
				status = (common.Status)Enum.Parse(typeof(common.Status), relay.Attribute("status").Value);
			}
		}

		public readonly string name, id, type, genre, desc, url, comment;
		public readonly Relay relay;
		public readonly Track track;

		public Channel() {
			name = "";
			id = "";
			type = "";
			genre = "";
			desc = "";
			url = "";
			comment = "";

			relay = new Relay();
			track = new Track();
		}
		
		public Channel(XElement channel) {
			name = channel.Attribute("name").Value;
			id = channel.Attribute("id").Value;
			type = channel.Attribute("type").Value;
			genre = channel.Attribute("genre").Value;
			desc = channel.Attribute("desc").Value;
			url = channel.Attribute("url").Value;
			comment = channel.Attribute("comment").Value;
		
			relay = new Relay(channel.Element("relay"));
			track = new Track(channel.Element("track"));
		}
	}
}
