using System;

namespace MPT2HartCmd2
{
	/// <summary>
	/// Equality and hashing both use the wrapped value, so two items with equal values act as the
	/// same key.
	/// </summary>
	public class EnumItem: IComparable<EnumItem>
	{
		public readonly System.Enum Value;
		public EnumItem(System.Enum value)
		{
			this.Value = value;
		}

		public override string ToString()
		{
			return MPT2HartCmd2.Enum.GetDescription(this.Value);
		}

		public override bool Equals(object obj)
		{
			if(obj == null ||
				this.GetType() != obj.GetType())
				return false;

			var other = (EnumItem)obj;
			return this.Value.Equals(other.Value);
		}
		public override int GetHashCode()
		{
			return this.Value.GetHashCode();
		}

		public int CompareTo(EnumItem obj)
		{
			// A null other is passed as null, which compares below any enum value; another enum
			// type throws ArgumentException.
			return this.Value.CompareTo(obj == null ? null : (object)obj.Value);
		}
	}
}
