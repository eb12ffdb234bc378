/*
 * Rebuilds a 31-point reflectance curve in 10 nm steps from 400 nm. It keeps the input values but
 * replaces 650, 670 and 690 nm with estimates from an interpolation driver. The driver comes in
 * through the constructor, or the static factory builds a LaGrangeInterpolation, and it is reused
 * across calls. GetInterpolatedReflectances clears the driver, feeds it every other wavelength as
 * a ReflPoint, then asks it for the three skipped wavelengths. GetIndexBasedOnWaveLength maps
 * those wavelengths back to array slots.
 */
namespace AlraLio.IntelliTraxBCP.Interpolation
{
    public class ReflConverter
    {
        IInterpolation m_driver; //定义插值算法驱动变量

        private const int REFL_650 = 650;
        private const int REFL_670 = 670;
        private const int REFL_690 = 690;
        public ReflConverter(IInterpolation driver)
        {
            m_driver = driver; //初始化插值算法驱动变量
        }

        /// <summary>
        /// 获取一个ReflConverter实例
        /// </summary>
        /// <returns></returns>
        public static ReflConverter GetDefaultReflConverter()
        {
            return new ReflConverter(new LaGrangeInterpolation());
        }

        /// <summary>
        /// 根据原始反射率重推波长650，670与690的反射率，并以此为基础重新计算400-700nm的反射率（每10nm一点）。
        /// </summary>
        /// <param name="reflectances">原始反射率</param>
        /// <returns>修正之后的反射率</returns>
        public double[] GetInterpolatedReflectances(double[] reflectances)
        {
            // Clearing first keeps points added on an earlier call out of this call's fit.
            m_driver.Clear(); //清空里面的值
            // The output size is fixed at 31, so slots beyond a shorter input stay 0.
            double[] result = new double[31];
            for (int i = 0; i < reflectances.Length; i++)
            {
                // Index i stands for 400 + 10i nm, so i = 25 gives 650.
                int iWaveLength = 400 + i * 10;
                //如果是650，670或者与690的话，不仅入差值曲线
                if (iWaveLength == REFL_650 || iWaveLength == REFL_670 || iWaveLength == REFL_690)
                {
                    // Skipped slots are left at 0 here and are filled only after the loop.
                    continue;
                }
                //将当前反射值（除了650,670与690）作为插值曲线的实际点，加入到差值算法类里
                m_driver.AddPoint(new ReflPoint(iWaveLength, reflectances[i]));

                //对于返回数组，则将不是650,670,690的反射值放入另外一个数组。
                result[i] = reflectances[i];
            }

            //根据反射值获取650，670，690的插值曲线，并填入返回值数组里
            result[GetIndexBasedOnWaveLength(REFL_650)] = m_driver.FindInterpolatedPoint(REFL_650);
            // 670 maps to (670 - 400) / 10 = 27, and 690 maps to index 29.
            result[GetIndexBasedOnWaveLength(REFL_670)] = m_driver.FindInterpolatedPoint(REFL_670);
            result[GetIndexBasedOnWaveLength(REFL_690)] = m_driver.FindInterpolatedPoint(REFL_690);

            return result;
        }

        /// <summary>
        /// 根据波长映射到数组的下标
        /// </summary>
        /// <param name="iWaveLength"></param>
        /// <returns></returns>
        public static int GetIndexBasedOnWaveLength(int iWaveLength)
        {
            // Integer division floors off-grid values, so 655 also maps to 25.
            return (iWaveLength - 400) / 10;
        }

    }
}
