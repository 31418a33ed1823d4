namespace renteBex.Actions.Email
{
	/// <summary>
	/// The e-mail engines. The first three follow the order of the engine list in the settings,
	/// whose index is cast to this type; Notes has no entry in that list.
	/// </summary>
	public enum EmailEngineType
	{
		Mapi = 0,
		Redemption = Mapi,
		Outlook = 1,
		Client = Outlook,
		Smtp = 2,
		Notes = 3
	}
}
