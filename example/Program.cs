using System;

/// <summary>
/// Launches the menu, then reads one command a line until its input ends; after each it prints
/// what the screen shows.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Player.Launch();
        Console.Write(Player.Describe());
        string command;
        while ((command = Console.ReadLine()) != null)
        {
            if (command.Trim().Length == 0)
            {
                continue;
            }
            Console.WriteLine("> " + command);
            try
            {
                Player.Do(command);
            }
            catch (Exception e)
            {
                Console.WriteLine("Error: " + e.Message);
            }
            Console.Write(Player.Describe());
        }
    }
}
