/*
 * Model types, one per info page, with no data; each type only decides which view the binding
 * creates.
 */
namespace BRITEVEX.Arena.Arena.Tournamania.UI.Info
{
	internal class InfoPage
	{
	}

	internal class InfoPage1 : InfoPage
	{
	}

	internal class InfoPage2 : InfoPage
	{
	}

	internal class InfoPage3 : InfoPage
	{
	}

	internal class InfoPage4 : InfoPage
	{
	}

	internal class InfoPage5 : InfoPage
	{
	}

	internal class InfoPage6 : InfoPage
	{
	}

}
