/*
 * An empty save data type registered by the module, with no persisted fields.
 */
namespace Celeste.Mod.TheArtOfWar;

public class TheArtOfWarModuleSaveData : EverestModuleSaveData {
}
