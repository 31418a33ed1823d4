namespace WebService.Core
{
	partial class WSTApp
	{

	}
}
