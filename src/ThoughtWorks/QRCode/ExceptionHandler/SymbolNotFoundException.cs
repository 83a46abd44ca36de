/*
 * Argument exception whose Message returns the text given to the constructor, which is kept in its
 * own field.
 */
using System;
using System.Runtime.InteropServices;

namespace ThoughtWorks.QRCode.ExceptionHandler
{
	[Serializable]
	[ComVisible(true)]
	public class SymbolNotFoundException : ArgumentException
	{
		[ComVisible(true)]
		public override string Message
		{
			[ComVisible(true)]
			get
			{
				return this.message;
			}
		}

		public SymbolNotFoundException(string message)
		{
			this.message = message;
		}
		internal string message;
	}
}
