/*
 * Global cutscene event that stores the chosen instrument's integer value (169, 170 or 171) in
 * PlayerData.instance.BrunoInstrumentType when it fires.
 */
using UnityEngine;
using CinemaDirector;

[CutsceneItem("Match3", "SetBrunoAI", CutsceneItemGenre.GlobalItem)]
public class SetBrunoAI : CinemaCamearaEvent
{   
	public enum MusicalInstrumentType
	{
        Panio = 169,
        Cello = 170,
        Accordion = 171
	}
    public MusicalInstrumentType musicalInstrumentType = MusicalInstrumentType.Panio;

    public override void Trigger()
    {
        PlayerData.instance.BrunoInstrumentType = (int)musicalInstrumentType;
    }
}
