using CommonHartCmd.UniversalCommands;


namespace MPT2HartCmd2
{
	/// <summary>
	/// Response codes 9 to 11 of command 144 get their own text here; every other code goes to the
	/// base class so the shared codes keep one meaning.
	/// </summary>
	public class Command144Status : ResponseStatus
	{
		public Command144Status(byte[] buffer) : base(buffer)
		{
		}

		protected override string CommandStateName()
		{
			switch (CommandResponse)
			{
				case 9: // 09
					return "Target process ID value has been rejected";

				case 10: // 0a
					return "Target process Enable Configuration Write must be issued first";

				case 11: // 0b
					return "Enable Configuration Write rejected: CPT_ID is wrong";
			}

			return base.CommandStateName();
		}
	}


	/// <summary>
	/// The same code number means different things per command, so each command needs its own
	/// override: here 11 is the rejected target process, while for 144 it is a wrong CPT_ID.
	/// </summary>
	public class Command146Status : ResponseStatus
	{
		public Command146Status(byte[] buffer) : base(buffer)
		{
		}

		protected override string CommandStateName()
		{
			switch (CommandResponse)
			{
				case 9: // 09
					return "Attempt to enable/disable Alarm";
				case 10: // 0a
					return "Alarm rejected";
				case 11: // 0b
					return "Target process ID value has been rejected";
				case 12: // 0c
					return "Enable Configuration Write must be issued first";
			}

			return base.CommandStateName();
		}
	}


	/// <summary>
	/// Only code 11 is specific to this command; 9 and 10 fall through to the base text.
	/// </summary>
	public class Command148Status : ResponseStatus
	{
		public Command148Status(byte[] buffer) : base(buffer)
		{
		}

		protected override string CommandStateName()
		{
			switch (CommandResponse)
			{
				case 11: // 0b
					return "Target process ID value has been rejected";
			}

			return base.CommandStateName();
		}
	}

	#region 200
    public class Command200Status : ResponseStatus
    {
        public Command200Status(byte[] buffer) : base(buffer)
        {
        }

        protected override string CommandStateName()
        {
            switch (CommandResponse)
            {
                case 9: // 09
                    return "Target process ID value has been rejected";
                case 10: // 0a
                    return "Target process Enable Configuration Write must be issued first";
            }

            return base.CommandStateName();
        }
    }
	#endregion

	public class Command201Status : ResponseStatus
	{
		public Command201Status(byte[] buffer) : base(buffer)
		{
		}

		protected override string CommandStateName()
		{
			switch (CommandResponse)
			{
				case 9: // 09
					return "Enable Configuration Write or Exit Configuration Write command was invalid for the current Process Target";
			}

			return base.CommandStateName();
		}
	}


	public class Command202Status : ResponseStatus
	{
		public Command202Status(byte[] buffer) : base(buffer)
		{
		}

		protected override string CommandStateName()
		{
			switch (CommandResponse)
			{
				case 9: // 09
					return "Target process ID value has been rejected";
				
				case 10: // 0a
					return "Target process Enable Configuration Write must be issued first";

				case 11: // 0b
					return "Command could not succeed because resulting DSS had more than 2 TRMs";
			}

			return base.CommandStateName();
		}
	}

	/// <summary>
	/// Command 203 reports the same specific codes as 202, so it inherits that table unchanged.
	/// </summary>
	public class Command203Status : Command202Status
	{
		public Command203Status(byte[] buffer)
			: base(buffer)
		{
		}
	}

	/// <summary>
	/// Code 9 has no detail beyond being command-specific.
	/// </summary>
	public class Command245Status : ResponseStatus
	{
		public Command245Status(byte[] buffer) : base(buffer)
		{
		}

		protected override string CommandStateName()
		{
			switch (CommandResponse)
			{
				case 9: // 09
					return "Command-specific error";
			}

			return base.CommandStateName();
		}
	}
}
