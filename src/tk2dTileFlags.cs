using System;

[Flags]
//地形的类型可以存储在tile（地形）上面的数据上
public enum tk2dTileFlags
{
    /// <summary>
    /// Flags sit in bits 24 to 26, above the lower bits of the packed tile value, so they can be
    /// or-ed onto it.
    /// </summary>
    None = 0,
    FlipX = 0x1000000, // 1 << 24
    FlipY = 0x2000000, // 1 << 25
    // Rot90, aka swap X / Y axis. This introduces XYMask, and supercedes FlipX / Y
    // Only used in certain editor modes
    Rot90 = 0x04000000, // 1 << 26
}
