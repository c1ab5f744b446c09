/*
 * Drives one numeric field of an assigned component through reflection and writes a new value into
 * it every frame. GetCurrentValue makes that value from a random draw, an animation curve or
 * Perlin noise, scaled into m_Range. Update either writes it directly or adds it to the value
 * saved in Start. A name such as "Prop - field" targets a field on the object a property returns,
 * and that object is then assigned back to the property.
 */
using UnityEngine;
using System;
using System.Reflection;

public class Wiggle : MonoBehaviour
{
	public Vector2 m_Range;
	public WiggleApplyMode m_ApplyMode;
	public WiggleMode m_Mode;
	public AnimationCurve m_Curve = AnimationCurve.Linear(0,0,1,1);
	public float m_EvaluationSpeed;
	public string m_NameOfFieldToUse;
	public Component m_ComponentToUse;

	private FieldInfo m_FieldToUse;
	private object m_ObjectToUse;
	private string m_FieldNameToUse;

	private float m_CurrentCurvePos;

	private WiggleMode m_OldWiggleMode;
	private float m_OldResult;
	
	private int m_SavedIntValue;
	private float m_SavedFloatValue;

	void Start()
	{

		// The assigned component is used, wherever it lives.
		m_ObjectToUse = m_ComponentToUse;
		// GetField also sets m_ObjectToUse and m_FieldNameToUse as a side effect, so it has to run
		// before the field lookup below.
		m_FieldToUse = GetField (m_ObjectToUse, m_NameOfFieldToUse);

		m_CurrentCurvePos = 0;

		m_OldWiggleMode = m_Mode;
		m_OldResult = 0;

		m_SavedFloatValue = 0;
		m_SavedIntValue = 0;

		FieldInfo field = m_ObjectToUse.GetType ().GetField (m_FieldNameToUse);
		// Any field that is not a float is read as an int.
		if (field.FieldType == typeof(float)) {
			m_SavedFloatValue = (float) field.GetValue (m_ObjectToUse);
		
		} else {
			m_SavedIntValue = (int) field.GetValue (m_ObjectToUse);
		}
	}


	
	void Update()
	{


		if(m_ObjectToUse != null)
		{
			object newObj = m_ComponentToUse;

			FieldInfo field = m_ObjectToUse.GetType().GetField(m_FieldNameToUse);



			switch(m_ApplyMode)
			{
				case WiggleApplyMode.Add:
				{
					// For int fields the offset is floored; saved value 3 plus 2.7 gives 5.
					if(field.FieldType == typeof(float)) {
						field.SetValue(m_ObjectToUse, m_SavedFloatValue + GetCurrentValue());
					} else {
						field.SetValue(m_ObjectToUse, m_SavedIntValue + Mathf.FloorToInt( GetCurrentValue()));
					}
					break;
				}
				case WiggleApplyMode.Replace:
				default:
				{
					if(field.FieldType == typeof(float)) {
						field.SetValue(m_ObjectToUse, GetCurrentValue());
					} else {
						// Flooring rounds down, so -0.5 becomes -1.
						field.SetValue(m_ObjectToUse, Mathf.FloorToInt( GetCurrentValue()));
					}
					break;
				}
			}


			//if its a property, we still need to set it..
			if (m_NameOfFieldToUse.LastIndexOf (" - ") >= 0) {
				// The name has the form "Prop - field" or "Prop - SubProp - field", and the last
				// segment is the field.
				PropertyInfo newPropInfoToSet = null;
				string nameToUseToGetProperty = m_NameOfFieldToUse.Substring (0, m_NameOfFieldToUse.LastIndexOf (" - "));
				// For a two-level path, the first property's value is fetched and the second
				// property is looked up on it.
				if (nameToUseToGetProperty.Contains ("-")) {

					string[] separatedNames = nameToUseToGetProperty.Split (new string[]{ " - " }, StringSplitOptions.RemoveEmptyEntries);
					newObj = GetPropertyValue (newObj, separatedNames [0]);
					newPropInfoToSet = GetPropertyInfo (newObj, separatedNames [1]);
				} else {
					newPropInfoToSet = newObj.GetType ().GetProperty (nameToUseToGetProperty);
				}
				// Assigns the modified object back through the property so the component receives
				// the new field value.
				newPropInfoToSet.SetValue (newObj, m_ObjectToUse, null);
			}

		}

		// Switching modes restarts from position 0, so Random draws a fresh value on its next
		// call.
		if (m_Mode != m_OldWiggleMode) {
			m_OldWiggleMode = m_Mode;
			m_CurrentCurvePos = 0;
		}

	}

	private float GetCurrentValue(){

		float result = 0;

		switch(m_Mode){

		case WiggleMode.Random:
			// In Random mode m_CurrentCurvePos holds the time of the next draw; with
			// m_EvaluationSpeed 0.5, a new value appears every half second.
			if (Time.time > m_CurrentCurvePos) {
				m_CurrentCurvePos = Time.time + m_EvaluationSpeed;
				result = UnityEngine.Random.Range (m_Range.x, m_Range.y);
			} else {
				result = m_OldResult;
			}
			break;

		case WiggleMode.Curve:
			// Advances m_EvaluationSpeed curve units per second; with range (2, 6), a curve output
			// of 0.25 maps to 3.
			result = map (m_Curve.Evaluate (m_CurrentCurvePos += m_EvaluationSpeed * Time.deltaTime), 0, 1, m_Range.x, m_Range.y);
			break;

		case WiggleMode.PerlinNoise:
			// Noise is sampled along a line whose x coordinate is fixed at m_Range.x.
			result = map (Mathf.PerlinNoise(m_Range.x,m_CurrentCurvePos+= m_EvaluationSpeed * Time.deltaTime), 0, 1, m_Range.x, m_Range.y);
			break;

			default:
				result = 0;
				break;
		}

		// Kept so Random mode can repeat the value between draws.
		m_OldResult = result;
		return result;

	}

	private PropertyInfo GetPropertyInfo(object src, string propName)
	{

		if (propName.Contains ("-")) {
			string[] separatedNames = propName.Split (new string[]{ " - " }, StringSplitOptions.RemoveEmptyEntries);
			return GetPropertyInfo (GetPropertyInfo (src, separatedNames [0]), separatedNames [1]);
		} else {
			// A name without a dash is looked up as a public property on the runtime type of src.
			PropertyInfo prop = src.GetType ().GetProperty (propName);
			return prop != null ? prop : null;
		}
	}

	/// <summary>
	/// Resolves "a - b" by reading property a on src, then b on that value, and returns null when a
	/// name is not found.
	/// </summary>
	private object GetPropertyValue(object src, string propName)
	{

		if(propName.Contains("-")){
			string[] separatedNames = propName.Split(new string[] { " - " }, StringSplitOptions.RemoveEmptyEntries);		
			return GetPropertyValue( GetPropertyValue(src, separatedNames[0]),separatedNames[1]);
		} else {
			PropertyInfo prop = src.GetType().GetProperty(propName);
			return prop != null ? prop.GetValue(src, null) : null;
		}
	}
				      

	private FieldInfo GetField(object src, string FieldName){
	
		object newObj = src;

		string newFieldName = FieldName;
	
		// a field is connected to a property or field
		if(FieldName.Contains("-")){
			// Everything before the last " - " is the property path.
			string nameToUseToGetProperty = FieldName.Substring(0,FieldName.LastIndexOf(" - "));

			if(nameToUseToGetProperty.Contains("-")){
				// Splits the whole name, so for "A - B - c" the value of B on A's value becomes
				// the target object.
				string[] separatedNames = FieldName.Split(new string[] { " - " }, StringSplitOptions.RemoveEmptyEntries);		
				newObj =  GetPropertyValue( GetPropertyValue(src, separatedNames[0]),separatedNames[1]);

			} else {
				newObj = src.GetType().GetProperty(nameToUseToGetProperty).GetValue(src, null);
			}

			// Adds 3 to skip " - ", so "Foo - bar" leaves "bar".
			newFieldName = FieldName.Substring(nameToUseToGetProperty.Length+3);
		} 

		// Stores the resolved object and the bare field name for use by Start and Update.
		m_ObjectToUse = newObj;
		m_FieldNameToUse = newFieldName;


		// Returns null when the object has no public field with that name.
		return newObj.GetType().GetField(newFieldName);
	}



	// x = Value to Map 
	// istart = lower bound of the value's current range 
	// istop = upper bound of the value’s current range 
	// ostart = lower bound of the value’s target range 
	// ostop = upper bound of the value’s target range 

	float map(float value, float istart, float istop, float ostart, float ostop) {
		// Linear remap; map(0.25, 0, 1, 2, 6) = 2 + 4 × 0.25 = 3, and callers here always pass
		// 0..1 as the input range.
		return ostart + (ostop - ostart) * ((value - istart) / (istop - istart));
	}




}

// Where the wiggle value comes from.
public enum WiggleMode
{
	Random,
	Curve,
	PerlinNoise
}

// Whether the value replaces the field or is added to the value it had at Start.
public enum WiggleApplyMode
{
	Replace,
	/// <summary>
	/// For int fields the floored value is added.
	/// </summary>
	Add
}
