/*
 * Holds a row and column grid coordinate with value equality, four unit directions and
 * vector-style addition, subtraction and scaling. Each direction property and each operator
 * returns a new instance.
 */
using UnityEngine;
 
public class TwoDimIndex
{
    public int row;
    public int col;
    public TwoDimIndex(int row, int column)
    {
        this.row = row;
        this.col = column;
    }
    public override bool Equals(object o)
    {
		return this.Equals(o as TwoDimIndex);
	}
	public bool Equals(TwoDimIndex obj)
    {
		return !object.ReferenceEquals(obj, null) && this.row == obj.row && this.col == obj.col;
	}
	public override int GetHashCode()
    {
		// XOR of the two fields keeps equal indices on equal hashes, but mirrored pairs collide:
		// [1, 2] and [2, 1] both hash to 3.
		return this.row ^ this.col;
	}
    
    /// <summary>
    /// Up raises the row and Right raises the column; Down and Left are their negatives.
    /// </summary>
    public static TwoDimIndex Up { get { return new TwoDimIndex(1, 0); } }
    public static TwoDimIndex Right { get { return new TwoDimIndex(0, 1); } }
    public static TwoDimIndex Down { get { return new TwoDimIndex(-1, 0); } }
    public static TwoDimIndex Left { get { return new TwoDimIndex(0, -1); } }
    public override string ToString()
    {
        return "["+this.row+", "+this.col+"]";
    }

    public static bool operator !=(TwoDimIndex lhs, TwoDimIndex rhs)
    {
        return lhs.col != rhs.col || lhs.row != rhs.row;
    }
    /// <summary>
    /// Compares fields directly, so two separate instances with the same row and column are equal.
    /// </summary>
    public static bool operator ==(TwoDimIndex lhs, TwoDimIndex rhs)
    {
        return lhs.col == rhs.col && lhs.row == rhs.row;
    }
    public static TwoDimIndex operator +(TwoDimIndex lhs, TwoDimIndex rhs)
    {
        return new TwoDimIndex(lhs.row+rhs.row, lhs.col+rhs.col);
    }
    public static TwoDimIndex operator -(TwoDimIndex lhs, TwoDimIndex rhs)
    {
        return new TwoDimIndex(lhs.row - rhs.row, lhs.col - rhs.col);
    }
    /// <summary>
    /// Scales both components, so Left * 3 gives [0, -3].
    /// </summary>
    public static TwoDimIndex operator *(TwoDimIndex lhs, int rhs)
    {
        return new TwoDimIndex(lhs.row * rhs, lhs.col * rhs);
    }
}
