/*
 * Renders robot data values into a StringBuilder as comma-separated "KEY value" text, with numbers
 * and booleans formatted through KrlTypeConversion. Larger records reuse smaller ones by chaining:
 * AppendE6Pos calls AppendE3Pos, which calls AppendPos, which calls AppendFrame, which writes
 * coordinates and orientation; the axis types chain the same way from AppendAxis. Struct-like
 * objects are walked field by field through AppendStructField. A boolean first flag, passed
 * through Separate, decides whether a comma goes before each written part, so skipped fields leave
 * no stray separators.
 */
using System.Collections.Generic;
using System.Text;
using TorteRen.Framework.Components.KSS.KrlVariables.KrlParser.DataListModel;
using TorteRen.Framework.Implementation;
using Landalia.UaLandaliaRobotics;
using NormeTra.UaBase;

namespace TorteRen.Framework.Components.KSS.KrlVariables.KrlParser
{
    internal static class AdsStringBuilder
    {
        /// <summary>
        /// Writes the six axes in fixed A1 to A6 order; E3Axis and E6Axis output starts with
        /// exactly this text and adds to it.
        /// </summary>
        public static void AppendAxis(this StringBuilder stringBuilder, KrlAxis krlAxis)
        {
            stringBuilder.Append("A1 " + KrlTypeConversion.ToAdsReal(krlAxis.A1) + ",A2 " + KrlTypeConversion.ToAdsReal(krlAxis.A2) + ",A3 " + KrlTypeConversion.ToAdsReal(krlAxis.A3));
            stringBuilder.Append(",A4 " + KrlTypeConversion.ToAdsReal(krlAxis.A4) + ",A5 " + KrlTypeConversion.ToAdsReal(krlAxis.A5) + ",A6 " + KrlTypeConversion.ToAdsReal(krlAxis.A6));
        }

        public static void AppendAxisPos(this StringBuilder stringBuilder, AxisPos pos)
        {
            stringBuilder.AppendFrame(pos);
            stringBuilder.Append($",S {pos.Status},T {pos.Turn}");

            // External axes are numbered by list index from E1, so a list of two values gives ",E1
            // x,E2 y"; an empty list adds nothing.
            for (int i = 0; i < pos.Axis.Count; i++)
            {
                var axis = pos.Axis[i];
                stringBuilder.Append($",E{i + 1} {KrlTypeConversion.ToAdsReal(axis)}");
            }
        }

        public static void AppendCallStack(this StringBuilder stringBuilder, CallStack callStack)
        {
            // The name is written quoted as a character array field (NAME[]), and the interrupt
            // flag goes through ToAdsBoolean.
            stringBuilder.Append($"NAME[] \"{callStack.Name}\",SNR {callStack.Snr},INT_FLAG {KrlTypeConversion.ToAdsBoolean(callStack.Interrupt)}");
        }

        /// <summary>
        /// Writes each field of the type definition that the object holds a value for, in the
        /// definition's iteration order; a null TypeDefinition writes nothing. Each call's returned
        /// flag is carried to the next, so only the first written field has no leading comma.
        /// </summary>
        public static void AppendComplexObject(this StringBuilder stringBuilder, ComplexObject complexObject, IDictionary<string, uint> fieldLength)
        {
            var first = true;
            var typeDefinition = complexObject.TypeDefinition;
            if (typeDefinition != null)
            {
                foreach (var fieldNameItemPair in typeDefinition)
                {
                    var fieldName = fieldNameItemPair.Key;
                    if (complexObject.TryGetFieldValue(fieldName, out var value))
                    {
                        first = AppendStructField(stringBuilder, first, fieldName, value, fieldLength, fieldNameItemPair.Value.TypeDescription, typeDefinition.Name.Name);
                    }
                }
            }
        }

        public static void AppendCoordinates(this StringBuilder stringBuilder, ThreeDCartesianCoordinates c)
        {
            // A null coordinate set writes nothing, and AppendFrame checks for null before adding
            // its separator.
            if (c == null) return;

            stringBuilder.Append("X " + KrlTypeConversion.ToAdsReal(c.X) + ",Y " + KrlTypeConversion.ToAdsReal(c.Y) + ",Z " + KrlTypeConversion.ToAdsReal(c.Z));
        }

        public static void AppendE3Axis(this StringBuilder stringBuilder, E3Axis axis)
        {
            stringBuilder.AppendAxis(axis);
            stringBuilder.Append(",E1 " + KrlTypeConversion.ToAdsReal(axis.E1) + ",E2 " + KrlTypeConversion.ToAdsReal(axis.E2) + ",E3 " + KrlTypeConversion.ToAdsReal(axis.E3));
        }

        public static void AppendE3Pos(this StringBuilder stringBuilder, E3Pos pos)
        {
            stringBuilder.AppendPos(pos);
            stringBuilder.Append(",E1 " + KrlTypeConversion.ToAdsReal(pos.E1) + ",E2 " + KrlTypeConversion.ToAdsReal(pos.E2) + ",E3 " + KrlTypeConversion.ToAdsReal(pos.E3));
        }

        public static void AppendE6Axis(this StringBuilder stringBuilder, E6Axis axis)
        {
            stringBuilder.AppendE3Axis(axis);
            stringBuilder.Append(",E4 " + KrlTypeConversion.ToAdsReal(axis.E4) + ",E5 " + KrlTypeConversion.ToAdsReal(axis.E5) + ",E6 " + KrlTypeConversion.ToAdsReal(axis.E6));
        }

        public static void AppendE6Pos(this StringBuilder stringBuilder, E6Pos pos)
        {
            // The E6 layout is the E3 layout followed by E4 to E6, so the text runs frame, S, T,
            // then E1 to E6.
            stringBuilder.AppendE3Pos(pos);
            stringBuilder.Append(",E4 " + KrlTypeConversion.ToAdsReal(pos.E4) + ",E5 " + KrlTypeConversion.ToAdsReal(pos.E5) + ",E6 " + KrlTypeConversion.ToAdsReal(pos.E6));
        }

        /// <summary>
        /// Same field walk as AppendComplexObject, applied to a GenericEncodeableObject.
        /// </summary>
        public static void AppendEncodeableObject(this StringBuilder stringBuilder, GenericEncodeableObject encodeableObject, IDictionary<string, uint> fieldLength)
        {
            var first = true;
            var typeDefinition = encodeableObject.TypeDefinition;
            foreach (var fieldNameItemPair in typeDefinition)
            {
                var fieldName = fieldNameItemPair.Key;
                if (encodeableObject.TryGetFieldValue(fieldName, out var value))
                {
                    first = AppendStructField(stringBuilder, first, fieldName, value, fieldLength, fieldNameItemPair.Value.TypeDescription, typeDefinition.Name.Name);
                }
            }
        }

        public static void AppendFrame(this StringBuilder stringBuilder, ThreeDFrame f)
        {
            if (f == null) return;

            stringBuilder.AppendCoordinates(f.CartesianCoordinates);
            // The comma goes only between two parts that are both present; with orientation alone
            // the text starts directly with "A" and no leading comma.
            if (f.CartesianCoordinates != null && f.Orientation != null)
            {
                stringBuilder.Append(",");
            }

            stringBuilder.AppendOrientation(f.Orientation);
        }

        public static void AppendLoad(this StringBuilder stringBuilder, LoadData loadData)
        {
            stringBuilder.Append("M " + KrlTypeConversion.ToAdsReal(loadData.Mass));
            // Centre of mass and inertia are nested in braces; a null frame or vector leaves empty
            // braces such as ",CM {}".
            stringBuilder.Append(",CM {");
            stringBuilder.AppendFrame(loadData.CenterOfMass);
            stringBuilder.Append("}");
            stringBuilder.Append(",J {");
            stringBuilder.AppendVector(loadData.Inertia);
            stringBuilder.Append("}");
        }

        public static void AppendOrientation(this StringBuilder stringBuilder, ThreeDOrientation o)
        {
            if (o == null) return;

            // A null orientation writes nothing.
            stringBuilder.Append("A " + KrlTypeConversion.ToAdsReal(o.A) + ",B " + KrlTypeConversion.ToAdsReal(o.B) + ",C " + KrlTypeConversion.ToAdsReal(o.C));
        }

        public static void AppendPos(this StringBuilder stringBuilder, Pos pos)
        {
            stringBuilder.AppendFrame(pos);
            // Status and turn always follow with a leading comma, even when the frame part wrote
            // nothing; a frame with null coordinates and orientation gives ",S 2,T 0".
            stringBuilder.Append($",S {pos.Status},T {pos.Turn}");
        }

        public static void AppendProgInfo(this StringBuilder stringBuilder, ProgInfo progInfo)
        {
            // Both enums become text through Converter.EnumConversion.ToAdsString, and both names
            // are written as quoted character array fields.
            stringBuilder.Append("SEL_NAME[] \"" + progInfo.SelName + "\",P_STATE " + Converter.EnumConversion.ToAdsString(progInfo.ProState) + ",P_MODE " + Converter.EnumConversion.ToAdsString(progInfo.ProMode));
            stringBuilder.Append($",PRO_IP_NAME[] \"{progInfo.ProIpName}\",PRO_IP_SNR {progInfo.ProIpSnr}");
        }

        public static void AppendProIp(this StringBuilder stringBuilder, ProIP proIp)
        {
            var first = true;

            // Each name and number pair is written only when the name has non-whitespace text and
            // the number is positive; an Snr of zero drops the whole pair.
            if (!string.IsNullOrWhiteSpace(proIp.Name) && proIp.Snr > 0)
            {
                // Later parts depend on what the flag
                // returned here.
                first = stringBuilder.Separate(true);
                stringBuilder.Append($"NAME[] \"{proIp.Name}\", SNR {proIp.Snr}");
            }

            if (!string.IsNullOrWhiteSpace(proIp.Name_C) && proIp.Snr_C > 0)
            {
                first = stringBuilder.Separate(first);
                stringBuilder.Append($"NAME_C[] \"{proIp.Name_C}\", SNR_C {proIp.Snr_C}");
            }

            if (!string.IsNullOrWhiteSpace(proIp.Name_C_Trl) && proIp.Snr_C_Trl > 0)
            {
                first = stringBuilder.Separate(first);
                stringBuilder.Append($"NAME_C_TRL[] \"{proIp.Name_C_Trl}\", SNR_C_TRL {proIp.Snr_C_Trl}");
            }

            // I_EXECUTED is written unconditionally, so after this line first is false and every
            // later part gets a leading comma.
            first = stringBuilder.Separate(first);
            stringBuilder.Append("I_EXECUTED " + KrlTypeConversion.ToAdsBoolean(proIp.InterruptExecuted));

            if (!string.IsNullOrWhiteSpace(proIp.PointName))
            {
                first = stringBuilder.Separate(first);
                stringBuilder.Append($"P_ARRIVED {proIp.PointArrived}, P_NAME[] \"{proIp.PointName}\"");
            }

            for (int i = 0; i < proIp.CallerStack.Count; i++)
            {
                var callStack = proIp.CallerStack[i];
                first = stringBuilder.Separate(first);
                // Entries are keyed with a two-digit index from 1, e.g. the tenth gives SI10; the
                // doubled braces emit a literal brace around each entry.
                stringBuilder.Append($"SI{i + 1:00} {{");
                stringBuilder.AppendCallStack(callStack);
                stringBuilder.Append("}");
            }
        }

        public static void AppendRationalNumber(this StringBuilder sb, RationalNumber rationalNumber)
        {
            // Numerator and denominator are written as N and D with default number formatting, not
            // through ToAdsReal.
            sb.Append($"N {rationalNumber.Numerator},D {rationalNumber.Denominator}");
        }

        public static void AppendVector(this StringBuilder stringBuilder, ThreeDVector v)
        {
            // Same X, Y, Z layout as AppendCoordinates; a null vector writes nothing.
            if (v == null) return;

            stringBuilder.Append("X " + KrlTypeConversion.ToAdsReal(v.X) + ",Y " + KrlTypeConversion.ToAdsReal(v.Y) + ",Z " + KrlTypeConversion.ToAdsReal(v.Z));
        }

        private static bool AppendStructField(StringBuilder stringBuilder, bool first, string name, Variant value, IDictionary<string, uint> fieldLength, GenericDataType fieldType, string parentTypeName)
        {
            // A null value writes nothing and hands first back unchanged.
            if (value.IsNull) return first;
            string ads;
            var typeName = KrlDefinitionBase.StripScope(parentTypeName);
            // The length is looked up first under the scope-stripped parent type name joined to
            // the field name, e.g. "T.NAME", then under the bare field name; a hit sends the value
            // through ToAdsString with that length.
            if (fieldLength.TryGetValue(typeName + "." + name, out var length) || fieldLength.TryGetValue(name ?? "", out length))
            {
                var text = KrlTypeConversion.ToAdsString(value, (int)length, fieldType);
                // A positive length marks a character array field, written with "[]" after its
                // name; a length of zero writes the plain name; empty converted text drops the
                // field.
                ads = string.IsNullOrEmpty(text) ? null : length > 0 ? name + "[] " + text : name + " " + text;
            }
            else
            {
                // Without a length entry the value goes to ToAdsStructField, passing the whole
                // length table along.
                var field = KrlTypeConversion.ToAdsStructField(value, fieldType, fieldLength);
                ads = string.IsNullOrEmpty(field) ? null : name + " " + field;
            }

            // A dropped field returns first unchanged, so the next written field still gets the
            // right separator.
            if (string.IsNullOrWhiteSpace(ads)) return first;
            // The result of Separate is not needed here because a written field always returns
            // false.
            stringBuilder.Separate(first);
            stringBuilder.Append(ads);
            return false;
        }

        /// <summary>
        /// Appends a comma unless this is the first part, and returns false so the caller treats
        /// every later part as not first.
        /// </summary>
        private static bool Separate(this StringBuilder stringBuilder, bool first)
        {
            if (!first)
            {
                stringBuilder.Append(",");
            }

            return false;
        }
    }
}
