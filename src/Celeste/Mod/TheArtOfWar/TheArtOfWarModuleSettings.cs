/*
 * A settings type with no options; its constructor sets nothing.
 */
using Celeste.Mod.UI;
using Monocle;
namespace Celeste.Mod.TheArtOfWar;

public class TheArtOfWarModuleSettings : EverestModuleSettings
{
   public TheArtOfWarModuleSettings()
   {
   }
}
