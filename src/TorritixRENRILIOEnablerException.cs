/*
 * Declares a family of exception types, one per failure kind, each a thin subclass of
 * System.Exception with no members of its own. None of them shares a base other than Exception, so
 * a handler that wants all of them at once must catch Exception itself. Each type carries only a
 * message, an optional inner exception and whatever state Exception serializes.
 */
using System;

namespace LorroTia {
	/// <summary>
	/// The attribute and the protected constructor below work together: the attribute marks the
	/// type for runtime serialization, and the formatter calls that constructor to rebuild the
	/// object, so removing either one stops the exception from round-tripping when it is
	/// serialized.
	/// </summary>
	[Serializable()]
	public class TorritixRENRILIOEnablerException : Exception {
		/// <summary>
		/// The parameterless form leaves Message to the default text supplied by Exception.
		/// </summary>
		public TorritixRENRILIOEnablerException() : base () {}
		public TorritixRENRILIOEnablerException(string message) : base (message) {}
		/// <summary>
		/// Passing the caught exception as ex keeps it in InnerException, so the original error and
		/// its stack trace survive when a lower-level failure is rewrapped.
		/// </summary>
		public TorritixRENRILIOEnablerException(string message, Exception ex) : base (message, ex) {}
		/// <summary>
		/// Needs no body because the class adds no fields; the base constructor restores message,
		/// inner exception and stack trace from si. Any field added later would have to be read
		/// back here and written in an overridden GetObjectData.
		/// </summary>
		protected TorritixRENRILIOEnablerException(System.Runtime.Serialization.SerializationInfo si, System.Runtime.Serialization.StreamingContext sc) : base (si, sc) {}
	}
	/// <summary>
	/// Same four-constructor pattern as the type above; only the type name distinguishes this
	/// failure in a catch clause.
	/// </summary>
	[Serializable()]
	public class TorritixInvalidArrayConfigurationException : Exception {
		public TorritixInvalidArrayConfigurationException() : base() {}
		public TorritixInvalidArrayConfigurationException(string message) : base (message) {}
		public TorritixInvalidArrayConfigurationException(string message, Exception ex) : base (message, ex) { }
		protected TorritixInvalidArrayConfigurationException(System.Runtime.Serialization.SerializationInfo si, System.Runtime.Serialization.StreamingContext sc) : base (si, sc) { }
	}
	[Serializable()]
	public class TorritixCommandReturnedBadErrorException : Exception {
		public TorritixCommandReturnedBadErrorException() : base() {}
		public TorritixCommandReturnedBadErrorException(string message) : base (message) {}
		public TorritixCommandReturnedBadErrorException(string message, Exception ex) : base (message, ex) {}
		protected TorritixCommandReturnedBadErrorException(System.Runtime.Serialization.SerializationInfo si, System.Runtime.Serialization.StreamingContext sc) : base (si, sc) {}
	}
	[Serializable()]
	public class TorritixFileNotFoundException : Exception {
		public TorritixFileNotFoundException() : base() {}
		public TorritixFileNotFoundException(string message) : base (message) {}
		public TorritixFileNotFoundException(string message, Exception ex) : base (message, ex) {}
		protected TorritixFileNotFoundException(System.Runtime.Serialization.SerializationInfo si, System.Runtime.Serialization.StreamingContext sc) : base (si, sc) {}
	}
	[Serializable()]
	public class TorritixGenericErrorException : Exception {
		public TorritixGenericErrorException() : base() {}
		public TorritixGenericErrorException(string message) : base (message) {}
		public TorritixGenericErrorException(string message, Exception ex) : base (message, ex) {}
		protected TorritixGenericErrorException(System.Runtime.Serialization.SerializationInfo si, System.Runtime.Serialization.StreamingContext sc) : base (si, sc) {}
	}
	/// <summary>
	/// Like its siblings it derives straight from Exception rather than from any other type here,
	/// so a handler written for one of these types never catches another.
	/// </summary>
	[Serializable()]
	public class TorritixInvalidPasswordException : Exception {
		public  TorritixInvalidPasswordException() : base() {}
		public  TorritixInvalidPasswordException(string message) : base (message) {}
		public  TorritixInvalidPasswordException(string message, Exception ex) : base (message, ex) {}
		protected  TorritixInvalidPasswordException(System.Runtime.Serialization.SerializationInfo si, System.Runtime.Serialization.StreamingContext sc) : base (si, sc) {}
	}
	[Serializable()]
	public class TorritixInvalidRegistryException : Exception {
		public TorritixInvalidRegistryException() : base() {}
		public TorritixInvalidRegistryException(string message) : base (message) {}
		public TorritixInvalidRegistryException(string message, Exception ex) : base (message, ex) {}
		protected TorritixInvalidRegistryException(System.Runtime.Serialization.SerializationInfo si, System.Runtime.Serialization.StreamingContext sc) : base (si, sc) {}
	}
	[Serializable()]
	public class TorritixMC3000PasswordLockoutException : Exception {
		public TorritixMC3000PasswordLockoutException() : base() {}
		public TorritixMC3000PasswordLockoutException(string message) : base (message) {}
		public TorritixMC3000PasswordLockoutException(string message, Exception ex) : base (message, ex) {}
		protected TorritixMC3000PasswordLockoutException(System.Runtime.Serialization.SerializationInfo si, System.Runtime.Serialization.StreamingContext sc) : base (si, sc) {}
	}
	[Serializable()]
	public class TorritixMD3000DiscoveryException : Exception {
		public TorritixMD3000DiscoveryException() : base() {}
		public TorritixMD3000DiscoveryException(string message) : base (message) {}
		public TorritixMD3000DiscoveryException(string message, Exception ex) : base (message, ex) {}
		protected TorritixMD3000DiscoveryException(System.Runtime.Serialization.SerializationInfo si, System.Runtime.Serialization.StreamingContext sc) : base (si, sc) {}
	}
	[Serializable()]
	public class TorritixMD3000TopologyConflictException : Exception {
		public TorritixMD3000TopologyConflictException() : base() {}
		public TorritixMD3000TopologyConflictException(string message) : base (message) {}
		public TorritixMD3000TopologyConflictException(string message, Exception ex) : base (message, ex) {}
		protected TorritixMD3000TopologyConflictException(System.Runtime.Serialization.SerializationInfo si, System.Runtime.Serialization.StreamingContext sc) : base (si, sc) {}
	}
	[Serializable()]
	public class TorritixRetryException : Exception {

		public TorritixRetryException() : base() {}
		public TorritixRetryException(string message) : base (message) {}
		/// <summary>
		/// The inner exception may be null, in which case InnerException is simply null and only
		/// the message is kept.
		/// </summary>
		public TorritixRetryException(string message, Exception ex) : base (message, ex) {}
		protected TorritixRetryException(System.Runtime.Serialization.SerializationInfo si, System.Runtime.Serialization.StreamingContext sc) : base (si, sc) {}
	}
}
