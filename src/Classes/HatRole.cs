namespace Drums4me.Classes;

/// <summary>
/// What one note of the hi-hat means for the hat: <see cref="Open"/> when it is played open,
/// <see cref="Closing"/> when it closes an open hat, and <see cref="None"/> otherwise.
/// </summary>
internal enum HatRole { None, Open, Closing }
