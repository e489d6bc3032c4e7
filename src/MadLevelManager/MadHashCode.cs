/*
 * Folds a sequence of values into one hash code: it starts at 37, each Add or AddEnumerable mixes
 * more values in, and GetHashCode returns the running total.
 */
using System.Collections;
using System.Collections.Generic;

namespace MadLevelManager {
public class MadHashCode {
    int currentHash;
    int secondPrime = 13;

    public MadHashCode() {
        currentHash = 37;
    }

    public void Add(object obj) {
        // Each step computes h*14 + v, and null counts as 0; from 37, adding a value hashing to 5
        // gives 37 + 481 + 5 = 523.
        currentHash += currentHash * secondPrime + (obj != null ? obj.GetHashCode() : 0);
    }

    public void AddEnumerable(IEnumerable enumerable) {
        if (enumerable == null) {
            Add(null);
        } else {
            foreach (var obj in enumerable) {
                Add(obj);
            }
        }
    }

    public override int GetHashCode() {
        return currentHash;
    }
}

}
