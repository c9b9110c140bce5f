using UnityEngine;
using System.Collections.Generic;
using MivoDor;

namespace MivoDor
{
	/// <summary>
	/// Processes ORK framework values.
	/// </summary>
	public static class ValueHelper
	{
		/// <summary>
		/// Limits the value between the two values.
		/// </summary>
		public static void Limit(ref float value, float min, float max)
		{
			if(value < min)
			{
				value = min;
			}
			else if(value > max)
			{
				value = max;
			}
		} // Limit()
		
		/// <summary>
		/// Secures the rotation. Makes sure it is in the range between 0 and 360.
		/// </summary>
		public static void SecureRotation(ref float value)
		{
			// Only one 360 step is applied, so a value like -400 becomes -40. Values stay in range
			// only within one turn of it, and exactly 360 is kept.
			if(value < 0)
			{
				value += 360;
			}
			else if(value > 360)
			{
				value -= 360;
			}
		} // SecureRotation()
		
		/// <summary>
		/// Secures the rotation. Makes sure it is in the range between -180 and 180.
		/// </summary>
		public static void SecureRotation2(ref float value)
		{
			// This is a single step too, e.g. 270 gives -90, while 600 gives 240.
			if(value < -180)
			{
				value += 360;
			}
			else if(value > 180)
			{
				value -= 360;
			}
		} // SecureRotation2()
		
		/// <summary>
		/// Converts the value into an angle value, between -360 and 360.
		/// </summary>
		public static void ToAngle(ref float value)
		{
			if(value < 0)
			{
				// Values above -360 get one turn added, so -90 becomes 270. Lower values get whole
				// turns added by truncated division, so -400 becomes -40 and stays negative.
				value += (value > -360 ? 1 : (int)(-value / 360)) * 360;
			}
			else if(value >= 360)
			{
				// This removes whole turns, e.g. 725 gives 5, and 360 gives 0.
				value -= ((int)(value / 360)) * 360;
			}
		} // ToAngle()
		
		/// <summary>
		/// Converts the value into a high value angle value.
		/// </summary>
		public static void ToHighValueAngle(ref float value)
		{
			// The inner check is always false inside this branch, so the truncated multiple of
			// 36000 is always used, e.g. -40000 becomes -4000.
			if(value < -36000)
			{
				value += (value > -36000 ? 1 : (int)(-value / 36000)) * 36000;
			}
			else if(value >= 36000)
			{
				value -= ((int)(value / 36000)) * 36000;
			}
		} // ToHighValueAngle()
		
		
		/// <summary>
		/// Gets the directional from the rotation. 0, bottom; 1, left; 2, top; 3, right
		/// </summary>
		public static int Get4Directional(float rotation)
		{
			SecureRotation(ref rotation);
			
			// Adding 45 centres each 90 degree sector on its direction, e.g. 30 maps to 0 and 60
			// maps to 1.
			int dir = (int)((rotation + 45) / 90);
			// Angles from 315 up to 360 give 4, which wraps back to sector 0.
			return (dir >= 4 ? 0 : dir);
		} // Get4Directional()
		
		/// <summary>
		/// Gets the directional from the rotation. 
		/// 0, bottom; 1, bottom right; 2, right; 3, top right 
		/// 4, top; 5, top left; 6, left; 7, bottom left.
		/// </summary>
		public static int Get8Directional(float rotation)
		{
			SecureRotation(ref rotation);
			
			// This uses 45 degree sectors centred by a 22.5 offset, e.g. 100 gives (122.5/45)=2.
			int dir = (int)((rotation + 22.5f) / 45);
			// Angles of 337.5 and above give 8 and wrap to 0.
			return (dir >= 8 ? 0 : dir);
		} // Get8Directional()
		
		
		/// <summary>
		/// Gets the percent.
		/// </summary>
		public static float GetPercent(float value, float minValue, float maxValue)
		{
			// This shifts the range to start at zero, e.g. value 15 in 10..20 gives 5/10 = 0.5.
			// The result is not clamped, so values outside the range give below 0 or above 1.
			if(minValue != 0)
			{
				value -= minValue;
				maxValue -= minValue;
				minValue = 0;
			}
			// An empty range (max equal to min) returns 0 instead of dividing by zero.
			return (maxValue == 0 ? 0 : (value / maxValue));
		} // GetPercent()
		
		
		/// <summary>
		/// Limits the value between the two values.
		/// </summary>
		public static void Limit(ref int value, int min, int max)
		{
			if(value < min)
			{
				value = min;
			}
			else if(value > max)
			{
				value = max;
			}
		} // Limit()



		/// <summary>
		/// Sets the enable status.
		/// </summary>
		public static void Enable(ref bool value, EnableSelection enable)
		{
			// Any other selection leaves the value unchanged.
			if(enable == EnableSelection.Enable)
			{
				value = true;
			}
			else if(EnableSelection.Disable == enable)
			{
				value = false;
			}
			else if(EnableSelection.Toggle == enable)
			{
				value = !value;
			}
		} // Enable()



		/// <summary>
		/// Gets the duration of the curve, found by its last time key x value.
		/// </summary>
		/// <returns>The curve duration or 0, when invalid.</returns>
		public static float GetCurveDuration(AnimationCurve curve)
		{
			if(curve != null && curve.length > 0)
			{
				// The keys are time-ordered, so the last key holds the end time.
				return curve[curve.length - 1].time;
			}
			return 0f;
		} // GetCurveDuration()



		/// <summary>
		/// Recalculates the rect by factors.
		/// </summary>
		public static Rect RecalculateRect(Rect rect, float factorX, float factorY)
		{
			rect.x *= factorX;
			rect.y *= factorY;
			rect.width *= factorX;
			rect.height *= factorY;
			return rect;
		} // RecalculateRect()
		
		/// <summary>
		/// Recalculates the vector4 by factors.
		/// </summary>
		public static Vector4 RecalculateVector4(Vector4 v4, float factorX, float factorY)
		{
			v4.x *= factorX;
			v4.y *= factorY;
			v4.z *= factorX;
			v4.w *= factorY;
			return v4;
		} // RecalculateVector4()
		
		/// <summary>
		/// Recalculates the vector2 by factors.
		/// </summary>
		public static Vector2 RecalculateVector2(Vector2 v2, float factorX, float factorY)
		{
			v2.x *= factorX;
			v2.y *= factorY;
			return v2;
		} // RecalculateVector2()
		
		/// <summary>
		/// Adds padding to the rect.
		/// </summary>
		public static void RectAddPadding(ref Rect rect, Vector4 padding)
		{
			// Padding order is x left, y top, z right, w bottom. Setting the min and max edges
			// moves one edge at a time and keeps the opposite edge fixed.
			rect.xMin -= padding.x;
			rect.xMax += padding.z;
			rect.yMin -= padding.y;
			rect.yMax += padding.w;
		} // RectAddPadding()
		
		/// <summary>
		/// Removes padding from the rect.
		/// </summary>
		public static void RectRemovePadding(ref Rect rect, Vector4 padding)
		{
			rect.xMin += padding.x;
			rect.xMax -= padding.z;
			rect.yMin += padding.y;
			rect.yMax -= padding.w;
		} // RectRemovePadding()
		
		/// <summary>
		/// Combines the rects.
		/// </summary>
		public static void RectCombine(ref Rect rect, Rect other)
		{
			// This grows rect to the bounding box of both rects. The edges are set separately so
			// each side stays fixed while another moves.
			if(rect.xMin > other.xMin) rect.xMin = other.xMin;
			if(rect.xMax < other.xMax) rect.xMax = other.xMax;
			if(rect.yMin > other.yMin) rect.yMin = other.yMin;
			if(rect.yMax < other.yMax) rect.yMax = other.yMax;
		} // RectCombine()
		
		
		/// <summary>
		/// Gets the rounded value.
		/// </summary>
		public static float GetRounded(float value, Rounding rounding)
		{
			if(Rounding.Ceil == rounding)
			{
				return Mathf.Ceil(value);
			}
			else if(Rounding.Floor == rounding)
			{
				return Mathf.Floor(value);
			}
			else if(Rounding.Round == rounding)
			{
				return Mathf.Round(value);
			}
			return value;
		} // GetRounded()



		/// <summary>
		/// Calculates the formula result.
		/// </summary>
		public static void UseOperator(
			ref float result, float value, FormulaOperator formulaOperator)
		{
			if(formulaOperator == FormulaOperator.Add)
			{
				result += value;
			}
			else if(FormulaOperator.Sub == formulaOperator)
			{
				result -= value;
			}
			else if(FormulaOperator.Multiply == formulaOperator)
			{
				result *= value;
			}
			else if(FormulaOperator.Divide == formulaOperator)
			{
				// Division by zero is skipped and leaves result unchanged. Modulo has no such
				// check.
				if(value != 0)
				{
					result /= value;
				}
			}
			else if(FormulaOperator.Modulo == formulaOperator)
			{
				result %= value;
			}
			else if(FormulaOperator.PowerOf == formulaOperator)
			{
				result = Mathf.Pow(result, value);
			}
			else if(FormulaOperator.Log == formulaOperator)
			{
				// Here value is the log base, e.g. result 8 with value 2 gives 3.
				result = Mathf.Log(result, value);
			}
			else if(FormulaOperator.Set == formulaOperator)
			{
				result = value;
			}
		} // UseOperator()
		
		/// <summary>
		/// Calculates the formula result.
		/// </summary>
		public static void UseOperator(
			ref int result, int value, FormulaOperator formulaOperator)
		{
			if(formulaOperator == FormulaOperator.Add)
			{
				result += value;
			}
			else if(FormulaOperator.Sub == formulaOperator)
			{
				result -= value;
			}
			else if(FormulaOperator.Multiply == formulaOperator)
			{
				result *= value;
			}
			else if(FormulaOperator.Divide == formulaOperator)
			{
				if(value != 0)
				{
					result /= value;
				}
			}
			else if(FormulaOperator.Modulo == formulaOperator)
			{
				if(value != 0)
				{
					result %= value;
				}
			}
			else if(FormulaOperator.PowerOf == formulaOperator)
			{
				// The float result is truncated toward zero, so Log(10, 10) may drop to 0 if it
				// comes out slightly under 1.
				result = (int)Mathf.Pow(result, value);
			}
			else if(FormulaOperator.Log == formulaOperator)
			{
				result = (int)Mathf.Log(result, value);
			}
			else if(FormulaOperator.Set == formulaOperator)
			{
				result = value;
			}
		} // UseOperator()



		/// <summary>
		/// Use simple operator.
		/// </summary>
		public static void UseSimpleOperator(ref int result, int value, SimpleOperator op)
		{
			if(op == SimpleOperator.Add)
			{
				result += value;
			}
			else if(SimpleOperator.Sub == op)
			{
				result -= value;
			}
			else if(SimpleOperator.Set == op)
			{
				result = value;
			}
		} // UseSimpleOperator()
		
		/// <summary>
		/// Use simple operator.
		/// </summary>
		public static void UseSimpleOperator(ref float result, float value, SimpleOperator op)
		{
			if(op == SimpleOperator.Add)
			{
				result += value;
			}
			else if(SimpleOperator.Sub == op)
			{
				result -= value;
			}
			else if(SimpleOperator.Set == op)
			{
				result = value;
			}
		} // UseSimpleOperator()



		/// <summary>
		/// Checks the value.
		/// </summary>
		public static bool CheckValue(int value, int checkFor, int checkFor2, ValueCheckType check)
		{
			// Exactly one clause can match the check type. An unknown type returns false.
			// checkFor2 is only read by the range checks.
			return (((check == ValueCheckType.IsEqual) && value == checkFor)
				|| ((check == ValueCheckType.IsLess) && value < checkFor)
				|| ((check == ValueCheckType.IsLessEqual) && value <= checkFor)
				|| ((check == ValueCheckType.IsGreater) && value > checkFor)
				|| ((check == ValueCheckType.IsGreaterEqual) && value >= checkFor)
				|| ((check == ValueCheckType.NotEqual) && value != checkFor)
				|| ((check == ValueCheckType.RangeInclusive) && (value >= checkFor && value <= checkFor2))
				|| ((check == ValueCheckType.RangeExclusive) && (value > checkFor && value < checkFor2))
				|| ((check == ValueCheckType.Approximately) && Mathf.Approximately(value, checkFor))
				|| ((check == ValueCheckType.NotApproximately) && !Mathf.Approximately(value, checkFor))
			);
		} // CheckValue()
		
		/// <summary>
		/// Checks the value.
		/// </summary>
		public static bool CheckValue(float value, float checkFor, float checkFor2, ValueCheckType check)
		{
			return (((check == ValueCheckType.IsEqual) && value == checkFor)
				|| ((check == ValueCheckType.IsLess) && value < checkFor)
				|| ((check == ValueCheckType.IsLessEqual) && value <= checkFor)
				|| ((check == ValueCheckType.IsGreater) && value > checkFor)
				|| ((check == ValueCheckType.IsGreaterEqual) && value >= checkFor)
				|| ((check == ValueCheckType.NotEqual) && value != checkFor)
				|| ((check == ValueCheckType.RangeInclusive) && (value >= checkFor && value <= checkFor2))
				|| ((check == ValueCheckType.RangeExclusive) && (value > checkFor && value < checkFor2))
				|| ((check == ValueCheckType.Approximately) && Mathf.Approximately(value, checkFor))
				|| ((check == ValueCheckType.NotApproximately) && !Mathf.Approximately(value, checkFor))
			);
		} // CheckValue()



		/// <summary>
		/// Gets the proper value by type from list.
		/// </summary>
		public static float GetMultiValue(List<float> values, MultiFloatValueUse type)
		{
			if(type == MultiFloatValueUse.First)
			{
				// An empty list falls through to the final return 0.
				if(values.Count > 0)
				{
					return values[0];
				}
			}
			else if(MultiFloatValueUse.Lowest == type)
			{
				bool set = false;
				float result = float.PositiveInfinity;
				for(int i = 0; i < values.Count; ++i)
				{
					if(values[i] < result)
					{
						set = true;
						result = (values[i]);
					}
				}
				// set stays false for an empty list, so the result is 0 instead of infinity.
				if(set) return result;
				return 0;
			}
			else if(MultiFloatValueUse.Highest == type)
			{
				bool set = false;
				float result = float.NegativeInfinity;
				for(int i = 0; i < values.Count; ++i)
				{
					if(values[i] > result)
					{
						set = true;
						result = (values[i]);
					}
				}
				// An empty list falls through to return 0 rather than negative infinity.
				if(set) return result;
			}
			else if(MultiFloatValueUse.Average == type)
			{
				float result = 0;
				int setC = 0;
				for(int i = 0; i < values.Count; ++i)
				{
					result += values[i];
					setC++;
				}
				if(setC > 0) return result / setC;
			}
			else if(MultiFloatValueUse.Add == type)
			{
				float result = 0;

				for(int i = 0; i < values.Count; ++i)
				{
					result += values[i];
				}

				return result;
			}
			else if(MultiFloatValueUse.Sub == type)
			{
				// The first value seeds the result and the rest are subtracted from it, e.g.
				// [10,3,2] gives 5. An empty list gives 0.
				bool first = true;
				float result = 0;

				for(int i = 0; i < values.Count; ++i)
				{
					if(first)
					{
						result = values[i];
						first = false;
					}
					else
					{
						result -= values[i];
					}
				}

				return result;
			}
			else if(MultiFloatValueUse.Multiply == type)
			{
				bool first = true;
				// This starts from the first value so a product of [2,3] is 6, not 0.
				float result = 0;

				for(int i = 0; i < values.Count; ++i)
				{
					if(first)
					{
						result = values[i];
						first = false;
					}
					else
					{
						result *= values[i];
					}
				}

				return result;
			}
			else if(MultiFloatValueUse.Divide == type)
			{
				bool first = true;
				float result = 0;

				for(int i = 0; i < values.Count; ++i)
				{
					if(first)
					{
						result = values[i];
						first = false;
					}
					else if(values[i] != 0)
					{
						result /= values[i];
					}
				}

				return result;
			}
			return 0;
		} // GetMultiValue()
	} // ValueHelper
} // namespace MivoDor
