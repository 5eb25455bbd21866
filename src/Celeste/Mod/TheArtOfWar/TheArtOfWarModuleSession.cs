/*
 * An empty per-session data type registered by the module, with no fields.
 */
namespace Celeste.Mod.TheArtOfWar;

public class TheArtOfWarModuleSession : EverestModuleSession {
}
