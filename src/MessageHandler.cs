/// <summary>
/// Callback shape that passes the raising object and a text message.
/// </summary>
public delegate void MessageHandler(object sender, string message);
