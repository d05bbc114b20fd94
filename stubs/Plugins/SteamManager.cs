// Stand-in for Steam behind the game's SteamManager: the signed-in Steam user is the id in the STEAM_ID setting;
// unset or empty means Steam isn't running. Web API tickets it hands out are what the server stand-in checks.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

public static class SteamManager
{
    static readonly Dictionary<string, string> tickets = new Dictionary<string, string>();
    static string steamID => Environment.GetEnvironmentVariable("STEAM_ID");
    public static bool isValid => !string.IsNullOrEmpty(steamID);

    public static Task<string> getAuthTicketForWebApi()
    {
        if (!isValid) throw new InvalidOperationException("Steam is not running");
        string ticket = Guid.NewGuid().ToString("N");
        tickets[ticket] = steamID;
        return Task.FromResult(ticket);
    }

    /// <summary>Steam's web API check of a ticket: the Steam id it was issued to, or null.</summary>
    internal static string authenticateUserTicket(string ticket)
    {
        return ticket != null && tickets.TryGetValue(ticket, out var id) ? id : null;
    }
}
