using System;

// The host example: opens the main menu, then runs one typed command a line (see README.md).
Host host = new Host();
host.Run("load main_menu");
string line;
while ((line = Console.ReadLine()) != null)
{
	try
	{
		host.Run(line);
	}
	catch (Exception e)
	{
		Console.WriteLine("error: " + e.Message);
	}
}
