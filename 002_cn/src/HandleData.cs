/// <summary>
/// Assembly-internal delegate that takes a string cmd and returns nothing.
/// </summary>
internal delegate void HandleData(string cmd);
