/*
 * Defines the shapes that Json.NET maps hub entities onto. There is a generic base with id, type
 * and JSON helpers, a Property struct for type/value/metadata attributes, and classes for the UAV,
 * UAVModel, UAVStatus and UAVCommand entities. Command classes come in two layouts: the REST form
 * wraps its fields in a value object, while the Ws form used by WebSocket notifications holds them
 * directly. Each command class can compare itself field by field with another of its kind, and
 * GeometryPoint turns GeoJSON-style coordinates into a map point.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using Newtonsoft.Json;
using Utilities;

namespace InspireClientPlugin.InspireAPI.Model
{
    /// <summary>
    /// Generic over the derived type itself (UAV : DataEntity&lt;UAV&gt;), so Parse and ToString
    /// work on the concrete class.
    /// </summary>
    class DataEntity<T>
    {
        public String id;
        public String type;
        public String Serialize()
        {
            return JsonConvert.SerializeObject(this, Formatting.None);
        }
        /// <summary>
        /// Returns a new T built from the text; the instance it is called on is left unchanged.
        /// </summary>
        public T Parse(String jsonString)
        {
            return JsonConvert.DeserializeObject<T>(jsonString);
        }
        /// <summary>
        /// Builds a Relationship whose value is this entity's id, for linking another entity to
        /// this one.
        /// </summary>
        public Relationship GetReference()
        {
            return new Relationship()
            {
                type = "Relationship",
                value = id
            };
        }

        public override string ToString()
        {
            var sb = new StringBuilder();
            // Lists the public fields of T, including the inherited id and type, one per line,
            // such as "id : urn:ngsi-ld:UAVStatus:abc".
            var infos = typeof(T).GetFields();
            foreach (var info in infos)
            {
                sb.AppendLine(string.Format("{0} : {1}", info.Name, info.GetValue(this)));
            }
            return sb.ToString();
        }

    }

    struct Property
    {

        /// <summary>
        /// DefaultValue is serializer metadata and does not assign the field, so a new Property
        /// still has a null type.
        /// </summary>
        [DefaultValue("Property")]
        public string type;
        public object value;
        public object metadata;

        /// <summary>
        /// Try to convert value attribute to List
        /// </summary>
        /// <typeparam name="VT">Value type</typeparam>
        /// <returns>List<VT></returns>
        public List<VT> GetValueList<VT>()
        {
            List<VT> list = null;
            try
            {
                // Round-trips through text, so value.ToString() must yield JSON, as a Json.NET
                // JArray does; [1,2] then becomes a List<int> holding 1 and 2.
                list = JsonConvert.DeserializeObject<List<VT>>(this.value.ToString());
            }
            catch (Exception)
            {
                /* Ignore parse error */
            }
            // A null value or unparsable text is caught above, and the method returns null.
            return list;
        }
    }

    #region UAV data model

    class UAV : DataEntity<UAV>
    {
        public Property createdAt;
        public Property source;
        public Property dataProvider;
        public Property entityVersion;
        public Property uavModel;
        public Property name;
        public Property owner;
        /// <summary>
        /// operator is a C# keyword, so the field is named Operator and mapped to the JSON key
        /// explicitly.
        /// </summary>
        [JsonProperty("operator")]
        public Property Operator;
        public Property operationMode;
        public Property location;
        public Property elevation;
        public Property observedAt;
        public Property flightStatus;
    }

    #endregion

    #region UAVCommand data model

    /// <summary>
    /// The REST form read by Poll, which casts dateModified.value to DateTime.
    /// </summary>
    sealed class UAVCommand : DataEntity<UAVCommand>
    {
        public CameraCommand cameraCommand;
        public Command command;
        public Property dateModified;
    }
    class CameraCommand
    {
        public string type;
        public CameraCommandValue value;
        /// <summary>
        /// Equal only when the name, the image mode and every coordinate match exactly as floats,
        /// in order. Different coordinate counts count as unequal. Both value objects and their
        /// fields must be non-null.
        /// </summary>
        public bool IsEquals(CameraCommand other)
        {
            if (!this.value.cameraCommandName.Equals(other.value.cameraCommandName))
            {
                return false;
            }
            if (!this.value.cameraImageMode.Equals(other.value.cameraImageMode))
            {
                return false;
            }
            if (this.value.cameraPosition.coordinates.Length != other.value.cameraPosition.coordinates.Length)
            {
                return false;
            }
            for (int i =0,l= this.value.cameraPosition.coordinates.Length;i< l; i++)
            {
                if (this.value.cameraPosition.coordinates[i] != other.value.cameraPosition.coordinates[i])
                {
                    return false;
                }
            }
            return true;
        }
    }

    class GeometryPoint
    {
        public string type;
        public float[] coordinates;

        /// <summary>
        /// Convert coordinates array GeometryPoint to PointLatLngAlt
        /// </summary>
        /// <returns>The PointLatLngAlt</returns>
        public PointLatLngAlt GetTargetPoint()
        {
            // []float{lon,lat} or []float{lon,lat,alt}
            if (coordinates.Length == 3)
            {
                // Passes the second element first, then the first, so [7.6, 45.1, 30] gives
                // PointLatLngAlt(45.1, 7.6, 30); [7.6, 45.1] gives the same with altitude 0.
                return new PointLatLngAlt(coordinates[1], coordinates[0], coordinates[2]);
            }else if (coordinates.Length == 2)
            {
                return new PointLatLngAlt(coordinates[1], coordinates[0], 0);
            }

            // Any other length, including empty, yields PointLatLngAlt.Zero rather than throwing.
            return PointLatLngAlt.Zero;
        }
    }

    class CameraCommandValue
    {
        public string cameraCommandName;
        public string cameraImageMode;
        public GeometryPoint cameraPosition;
    }

    class Command
    {
        public string type;
        public CommandValue value;
        /// <summary>
        /// Applies the same exact-match rule as CameraCommand.IsEquals, over the command name and
        /// the UAV position coordinates.
        /// </summary>
        public bool IsEquals(Command other)
        {
            if (!this.value.commandName.Equals(other.value.commandName))
            {
                return false;
            }
            if (this.value.uavPosition.coordinates.Length != other.value.uavPosition.coordinates.Length)
            {
                return false;
            }
            for (int i = 0, l = this.value.uavPosition.coordinates.Length; i < l; i++)
            {
                if (this.value.uavPosition.coordinates[i] != other.value.uavPosition.coordinates[i])
                {
                    return false;
                }
            }
            return true;
        }
    }

    class CommandValue
    {
        public string commandName;
        public GeometryPoint uavPosition;
    }

    /// <summary>
    /// Notification body; ParseWssMessage reads only the id of the first element of data.
    /// </summary>
    sealed class UAVCommandWs
    {
        public string subscriptionId;
        public UAVCommandData[] data;
    }

    sealed class UAVCommandData :DataEntity<UAVCommandData>
    {
        public CommandWs command;
        public CameraCommandWs cameraCommand;
    }
     class CommandWs
    {
        public string commandName;
        public GeometryPoint uavPosition;

        /// <summary>
        /// The flat counterpart of Command.IsEquals, which compares fields directly instead of
        /// through value.
        /// </summary>
        public bool IsEquals(CommandWs other)
        {
            if (!this.commandName.Equals(other.commandName))
            {
                return false;
            }
            if (this.uavPosition.coordinates.Length != other.uavPosition.coordinates.Length)
            {
                return false;
            }
            for (int i = 0, l = this.uavPosition.coordinates.Length; i < l; i++)
            {
                if (this.uavPosition.coordinates[i] != other.uavPosition.coordinates[i])
                {
                    return false;
                }
            }
            return true;
        }
    }
    class CameraCommandWs
    {
        public string cameraCommandName;
        public string cameraImageMode;
        public GeometryPoint cameraPosition;

        /// <summary>
        /// The flat counterpart of CameraCommand.IsEquals, with the same exact float comparison.
        /// </summary>
        public bool IsEquals(CameraCommandWs other)
        {
            if (!this.cameraCommandName.Equals(other.cameraCommandName))
            {
                return false;
            }
            if (!this.cameraImageMode.Equals(other.cameraImageMode))
            {
                return false;
            }
            if (this.cameraPosition.coordinates.Length != other.cameraPosition.coordinates.Length)
            {
                return false;
            }
            for (int i = 0, l = this.cameraPosition.coordinates.Length; i < l; i++)
            {
                if (this.cameraPosition.coordinates[i] != other.cameraPosition.coordinates[i])
                {
                    return false;
                }
            }
            return true;
        }
    }

    #endregion

    #region UAVModel data model

    /// <summary>
    /// Each Property field receives the attribute with the same JSON name; an attribute missing
    /// from the JSON leaves a default Property with null type and value.
    /// </summary>
    class UAVModel : DataEntity<UAVModel>
    {
        public Property createdAt;
        public Property source;
        public Property dataProvider;
        public Property entityVersion;
        public Property model;
        public Property doc;
        public Property description;
        public Property manufacturerName;
        public Property brandName;
        public Property category;
        public Property rotors;
        public Property fuelType;
    }

    #endregion

    #region UAVStatus data model

    /// <summary>
    /// GetUavList and GetUavIdByName read only id and displayName from this class.
    /// </summary>
    sealed class UAVStatus : DataEntity<UAVStatus>
    {
        public Property cmdStatus;
        public Property configParameter;
        public Property createdAt;
        public Property displayName;
        public Property entityVersion;
        public Property healthStatus;
        public Property imageFeed;
        public Property launchPoint;
        public Property media;
        public Property preflightStatus;
        public Property safePoint;
        public Property startTime;
        public Property stateVector;
    }

    #endregion

}
