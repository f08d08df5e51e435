// Stand-in for Photon's client basics (ExitGames.Client.Photon): Hashtable, events, responses and status codes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace ExitGames.Client.Photon
{
	public enum ConnectionProtocol { Udp = 0, Tcp = 1 }

	public enum DebugLevel : byte { OFF = 0, ERROR = 1, WARNING = 2, INFO = 3, ALL = 5 }

	/// <summary>
	/// Only the two codes this client raises are defined; Photon's StatusCode also has codes for
	/// exceptions, timeouts and errors.
	/// </summary>
	public enum StatusCode { Connect = 1024, Disconnect = 1025 }

	/// <summary>Photon's Hashtable: a missing key reads as null.</summary>
	public class Hashtable : Dictionary<object, object>
	{
		public Hashtable() { }
		public Hashtable(IDictionary<object, object> source) : base(source) { }

		public new object this[object key]
		{
			get { object value; return TryGetValue(key, out value) ? value : null; }
			set { base[key] = value; }
		}

		public override string ToString()
		{
			return "{" + string.Join(", ", this.Select(p => p.Key + "=" + p.Value)) + "}";
		}
	}

	public class EventData
	{
		public byte Code;
		public Dictionary<byte, object> Parameters;

		public object this[byte key]
		{
			get { object value; return Parameters != null && Parameters.TryGetValue(key, out value) ? value : null; }
			set { Parameters[key] = value; }
		}

		public string ToStringFull()
		{
			return string.Format("Event {0}: {1}", Code, Format(Parameters));
		}

		internal static string Format(Dictionary<byte, object> parameters)
		{
			if (parameters == null) return "{}";
			return "{" + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)) + "}";
		}
	}

	public class OperationResponse
	{
		public byte OperationCode;
		public short ReturnCode;
		public string DebugMessage;
		public Dictionary<byte, object> Parameters = new Dictionary<byte, object>();

		public object this[byte key]
		{
			get { object value; return Parameters.TryGetValue(key, out value) ? value : null; }
			set { Parameters[key] = value; }
		}

		public string ToStringFull()
		{
			return string.Format("OperationResponse {0}: ReturnCode: {1} ({2}). Parameters: {3}", OperationCode, ReturnCode, DebugMessage, EventData.Format(Parameters));
		}
	}
}
