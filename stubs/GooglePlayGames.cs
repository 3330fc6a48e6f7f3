// Plain stand-in for the game services: nothing in them is called, so the namespaces are empty.
namespace GooglePlayGames { }
namespace GooglePlayGames.BasicApi { }
