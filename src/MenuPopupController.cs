/*
 * Shared enumerations for stats, dog and rat point kinds, textures, game regime, ingredient units
 * and water quality.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public enum StatType {
    health,
    energy,
    hunger,
    water
}
public enum TypePointDog {
    OutDoors,
    House,
    HouseStart
}

public enum TypePointRat {
    Normal,
    HelpMain,
    HelpPoints
}

public enum MyTextures {
    play,
    t_share,
    f_share,
    b_share
}
public enum GameRegime {
    Missions,
    Free
}
public enum IngredientUnit{
    Spoon,
    Cup,
    Bowl,
    Piece
}
public enum WaterQuality {
    /// <summary>
    /// Explicit values rank quality so a higher number means better water.
    /// </summary>
    High = 2,
    Medium = 1,
    Low = 0
}
