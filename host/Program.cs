using System;

/// <summary>
/// The start: loads the Loading scene, which loads Main, then reads one command a line from standard input
/// until quit or the end of input. PLAYERPREFS_FILE names the save file.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Session session = Session.Start();
        string line;
        while (!session.ended && (line = Console.ReadLine()) != null)
            session.Run(line);
        if (!session.ended)
            session.Run("quit");
    }
}
