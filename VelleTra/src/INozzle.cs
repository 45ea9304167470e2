/*
 * INozzle, derived from INozzleBase, holds twenty IPoint objects, each created in its constructor,
 * and a zero-filled 36-entry radius array.
 */
using System.Windows.Forms;
using Inventor;
using System.Runtime;


namespace VelleTra
{
	public class INozzle : INozzleBase
	{
		private IPoint[]	m_XYZpts;
		private double[]	m_radii;

		public INozzle()
		{
			m_XYZpts = new IPoint[20];
			for (int i = 0;i < m_XYZpts.Length;i++)
			{
				m_XYZpts[i] = new IPoint();
			}//for
			m_radii = new double[36];
		}//constructor

		~INozzle()
		{

		}//destructor
	}
}
