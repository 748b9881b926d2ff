/*
 * Event data pairing a message type with an array of message strings. Information reads the first
 * string, or an empty string when there is none, and writing it replaces the array with one
 * element. Constructors that take no type leave MessageType at Command, the enum's zero value.
 */
using System;

namespace Extensions.Events
{
	// TMessageEventHandler を基づく、イベント引数。
	public class TMessageEventArgs : EventArgs
	{
		public enum MessageTypes {
			Command,
			Error,
			Information,
			Warning,
			Responce
		};

		private MessageTypes messageType;
		private string[] message;

		public MessageTypes MessageType {
			get { return messageType; }
			set { messageType = value; }
		}

		public string[] Message {
			get { return message; }
			set { message = value; }
		}

		public string Information {
			get { if( message != null && message.Length != 0 )
				return message[0];
			else
				return string.Empty; }
			set { message = new string[1] { value }; }
		}

		// コンストラクタです
		public TMessageEventArgs( MessageTypes mType, params string[] msg )
		{
			messageType = mType;
			message = msg;
		}

		public TMessageEventArgs()
		{
			message = null;
		}

		public TMessageEventArgs( string msg )
		{
			message = new string[1] { msg };
		}
	}
}
