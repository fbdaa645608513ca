// Stand-in for NGUIMath, the maths helper of the NGUI library that Strider calls: only WrapAngle.
// It is outside code and is not part of this project.
public static class NGUIMath {

	/// <summary>
	/// The angle in degrees brought into -180..180.
	/// </summary>
	public static float WrapAngle(float angle) {

		while (angle > 180f) {
			angle -= 360f;
		}
		while (angle < -180f) {
			angle += 360f;
		}
		return angle;
	}
}
