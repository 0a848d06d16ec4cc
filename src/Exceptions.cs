/*
 * Exception types carrying the name of a missing range or variable, plus one for user-facing
 * messages.
 */
using System;

namespace DocMaker.Exceptions
{
	public class NullRangeException : ArgumentException
	{
		public string NameRange { get; }
		/// <summary>
		/// Message comes first here, while NullVariableException takes the name first and defaults
		/// its message.
		/// </summary>
		public NullRangeException(string message, string nameRange) : base (message)
		{
			NameRange = nameRange;
		}
	}

	public class NullVariableException : ArgumentException
	{
		public string NameRange { get; }
		public NullVariableException(string nameRange, string message = "Не удалось найти пременную") : base(message)
		{
			NameRange = nameRange;
		}
	}

	/// <summary>
	/// Ошибка, текст которой показывается пользователю
	/// </summary>
	public class DocmakerException : Exception
	{
		public DocmakerException(string message) : base(message)
		{
		}
	}
}
