/*
 * Holds one unchangeable curve sample: an integer X, here a wavelength, and a double Y, here a
 * reflectance, in the form fed to the interpolation driver. Comparison orders points by X alone,
 * while Equals requires both X and Y to match.
 */
using System;

namespace AlraLio.IntelliTraxBCP.Interpolation
{
    public class ReflPoint : IComparable
    {
        private int m_CoordX;
        /// <summary>
        /// X坐标
        /// </summary>
        public int X
        {
            get
            {
                return m_CoordX;
            }
        }

        private double m_CoordY;
        /// <summary>
        /// Y坐标
        /// </summary>
        public double Y
        {
            get
            {
                return m_CoordY;
            }
        }

        /// <summary>
        /// 构造方法，初始化X,Y坐标
        /// </summary>
        /// <param name="x">X值</param>
        /// <param name="y">Y值</param>
        public ReflPoint(int x, double y)
        {
            m_CoordX = x;
            m_CoordY = y;
        }

        #region IComparable 成员

        /// <summary>
        /// 实现IComparable接口的比较
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public int CompareTo(object obj)
        {
            // A non-ReflPoint argument makes this cast throw InvalidCastException, and a null
            // argument throws NullReferenceException on the next line.
            ReflPoint pOther = (ReflPoint)obj;
            // Y is ignored, so two points at the same X compare as 0 even when their reflectances
            // differ.
            return X.CompareTo(pOther.X);
        }

        /// <summary>
        /// 重写ToString方法
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // For example, X = 650 and Y = 0.5 give "X:650 Y:0.5".
            return string.Format("X:{0} Y:{1}", this.X, this.Y);
        }
        #endregion

        #region override Equals,GetHashCode
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            ReflPoint other = obj as ReflPoint;
            if (other == null)
            {
                return false;
            }

            // Y is compared exactly, so values that differ only by rounding count as unequal.
            return this.X == other.X && this.Y == other.Y;
        }

        #endregion

    }
}
