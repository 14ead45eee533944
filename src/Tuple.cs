/*
 * A serializable, mutable generic pair that is compared by value. Equals, ==, != and GetHashCode
 * all use the default comparers of T1 and T2, so pairs with equal members match and hash alike.
 */
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class Tuple<T1, T2> {
    /// <summary>
    /// These fields are public and writable, so changing a member after the pair keys a dictionary
    /// or set alters its hash and strands the entry.
    /// </summary>
    public T1 first;
    public T2 second;

    private static readonly IEqualityComparer Item1Comparer = EqualityComparer<T1>.Default;
    private static readonly IEqualityComparer Item2Comparer = EqualityComparer<T2>.Default;

    public Tuple(T1 first, T2 second) {
        this.first = first;
        this.second = second;
    }

    public override string ToString() {
        return string.Format("<{0}, {1}>", first, second);
    }

    public override int GetHashCode() {
        // Example: member hashes 1 and 2 give (17*23+1)*23+2 = 9018, and overflow wraps in the
        // default unchecked context.
        int hash = 17;
        hash = hash * 23 + Item1Comparer.GetHashCode(first);
        hash = hash * 23 + Item2Comparer.GetHashCode(second);
        return hash;
    }

    public override bool Equals(object obj) {
        // as returns null for any other type, so a non-pair never compares equal.
        Tuple<T1, T2> other = obj as Tuple<T1, T2>;
        if (ReferenceEquals(other, null)) {
            return false;
        }
        return Item1Comparer.Equals(first, other.first) && Item2Comparer.Equals(second, other.second);
    }

    private static bool IsNull(object obj) {
        return ReferenceEquals(obj, null);
    }

    public static bool operator ==(Tuple<T1, T2> a, Tuple<T1, T2> b) {
        if (IsNull(a) && !IsNull(b)) {
            return false;
        }
        if (!IsNull(a) && IsNull(b)) {
            return false;
        }
        if (IsNull(a) && IsNull(b)) {
            return true;
        }
        return Item1Comparer.Equals(a.first, b.first) && Item2Comparer.Equals(a.second, b.second);
    }

    public static bool operator !=(Tuple<T1, T2> a, Tuple<T1, T2> b) {
        return !(a == b);
    }
}
