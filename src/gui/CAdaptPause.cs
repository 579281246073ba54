using dradevex.music;

namespace dradevex.gui
{
	/// <summary>
	/// Klasse zur Anpassung von Pausenlängen in einer Spur.
	/// Wird bei Löschen/Verschieben/Einfügen von Patterns benötigt
	/// </summary>
	public class CAdaptPause
	{
		public CAdaptPause()
		{
		}
		

	/// <summary>
	/// The provider after prov_pos gains the removed pattern's length as pause, clamped at zero; if
	/// prov_pos is null or last, nothing changes.
	/// </summary>
	public static void adaptPauseDelete(Track track, NoteProvider prov_pos, NoteProvider prov_affected)
{
  NoteProvider prov = prov_pos;
  //move to first position
  if(prov!=null) {
  	track.moveToNoteProvider(prov);
  	prov=track.getNextNoteProvider();
  }
  //correct pause length
  if(prov!=null) {
  	float length = prov.getPreOffset();
  	length+= prov_affected.getLength();
  	if(length<0)
  		length = 0f;
  	prov.setPreOffset(length);
  }
}


	/// <summary>
	/// Skips providers with zero pause from prov_pos on, then shortens the first real pause by the
	/// inserted length, never below zero.
	/// </summary>
	public static void adaptPauseInsert(Track track, NoteProvider prov_pos, NoteProvider prov_affected) {
		
	  //move to new position
	  NoteProvider prov=prov_pos;
	  if(prov!=null) {
	  	track.moveToNoteProvider(prov);
	  	//move to the next non-null-pause-element
	  	while((prov!=null)&&(prov.getPreOffset()==0)) {
	  		prov = track.getNextNoteProvider();
	  	}
	  }
	  //correct pause length
	  float length = 0f;
	  if(prov!=null)
	  	length = prov.getPreOffset(); //distance
	  if(prov!=null)
		length-= prov_affected.getLength();
	  if(length<0)
	  	length = 0f;
	  if(prov!=null)
	  	prov.setPreOffset(length);
	}
	}
}
