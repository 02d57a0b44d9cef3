using System;

namespace DeviceScriptor
{
	/// <summary>An operator that does not apply to the operands' type.</summary>
	public class InvalidOperationExceptions : Exception
	{
		public InvalidOperationExceptions(string message) : base(message) { }
	}
}

namespace CT
{
	/// <summary>Operands of an operation that do not fit together.</summary>
	public class OperandMisMatchExceptions : Exception
	{
		public OperandMisMatchExceptions(string message) : base(message) { }
	}
}
