/// <summary>
/// Envelope of a message from the game server; Data holds the JSON text of the payload.
/// </summary>
public class JsonPackage {
    public string Data;
}
