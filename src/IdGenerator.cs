/*
 * Issues increasing integer IDs from one lazily created shared instance; InformID raises the
 * counter to an ID seen elsewhere so later GetNewID calls skip past it.
 */
using UnityEngine;

public class IdGenerator {
    
    private int _current_id;
    
    private static IdGenerator _instance;

    private IdGenerator() { }

    public static IdGenerator Instance {
        get {
            if (_instance == null) {
                _instance = new IdGenerator();
            }
            return _instance;
        }
    }

    public int GetNewID() {
        // Incrementing before returning makes the first ID after a reset 1, not 0.
        _current_id++;
        return _current_id;
    }

    public void InformID(int id) {
        if (_current_id < id) {
            _current_id = id;
        }
    }

    public void ResetID() {
        _current_id = 0;
    }
}
