/*
 * Declares one more exception type with the same shape: no members of its own, only four
 * constructors passing message, inner exception or serialized state to Exception.
 */
using System;
using System.Management;

namespace LorroTia {
	//  custom exceptions
	[Serializable()]
	public class UnknownXMLTagException : Exception {
		public UnknownXMLTagException() : base() {}
		public UnknownXMLTagException(string message) : base (message) {}
		public UnknownXMLTagException(string message, Exception ex) : base (message, ex) { }
		protected UnknownXMLTagException(System.Runtime.Serialization.SerializationInfo si, System.Runtime.Serialization.StreamingContext sc) : base (si, sc) { }
	}

}
