/*
 * Declares an empty class whose only member is a parameterless constructor.
 */
namespace Auswertung2019
{
    class TeilnehmerSortieren
    {
        public TeilnehmerSortieren()
        {

        }
    }
}
