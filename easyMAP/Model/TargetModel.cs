/*
 * Immutable description of a target, read from key and value pairs; private setters mean only the
 * constructor assigns. Keys are lowercased and matched against a fixed set of names, and values
 * are trimmed. Year, max rpm and rpm step are parsed as integers, falling back to 0 with a warning
 * through NLogMessages. Any other key is only logged as unknown, and keys absent from the
 * dictionary leave their property null or 0.
 */
using System;
using System.Collections.Generic;

namespace easyMAP.Model
{
    public class TargetModel
    {
        public string FullName { get; private set; }
        public string FileName { get; private set; }
        public string Type { get; private set; }
        public string Brand { get; private set; }
        public string Model { get; private set; }
        public int Year { get; private set; }
        public string EngineType { get; private set; }
        public string CylinderPosition { get; private set; }
        public int MaxRPM { get; private set; }
        public int StepRPM { get; private set; }
        public string Customer { get; private set; }

        public TargetModel(Dictionary<string, string> values)
        {
            foreach(var key in values.Keys)
            {
                // Keys are lowercased but not trimmed, so "Brand " with a trailing space falls
                // through to the unknown-key warning. Each else binds to the preceding if, forming
                // one else-if chain with one branch per key.
                if(key.ToLower() == "full name")
                        FullName = values[key].Trim();
                else
                    if (key.ToLower() == "file name")
                        FileName = values[key].Trim();
                else
                    if (key.ToLower() == "type")
                        Type = values[key].Trim();
                else
                    if (key.ToLower() == "brand")
                        this.Brand = values[key].Trim();
                else
                    if (key.ToLower() == "model")
                        this.Model = values[key].Trim();
                else
                    if (key.ToLower() == "year")
                    {
                        if (Int32.TryParse(values[key].Trim(), out int parseValue))
                            Year = parseValue;
                        else
                        {
                            Year = 0;
                            // FileName in the message is set only if its key was enumerated
                            // earlier; otherwise the warning shows it empty.
                            NLogMessages.Warning($"Failed to parse {key}:{values[key].Trim()} from file: {FileName}");
                        }
                    }
                else
                    if (key.ToLower() == "engine type")
                        this.EngineType = values[key].Trim();
                else
                    if (key.ToLower() == "cylinder position")
                        this.CylinderPosition = values[key].Trim();
                else
                    if (key.ToLower() == "max rpm")
                    {
                        // The value is not trimmed here, but TryParse with the default integer
                        // style accepts leading and trailing white space, so " 7000 " still gives
                        // 7000.
                        if (Int32.TryParse(values[key], out int maxRpmValue))
                            MaxRPM = maxRpmValue;
                        else
                        {
                            MaxRPM = 0;
                            NLogMessages.Warning($"Failed to parse {key}:{values[key].Trim()} from file: {FileName}");
                        }
                    }
                else
                    if (key.ToLower() == "rpm step")
                    {
                        if (Int32.TryParse(values[key].Trim(), out int stepRpmValue))
                            StepRPM = stepRpmValue;
                        else
                        {
                            StepRPM = 0;
                            NLogMessages.Warning($"Failed to parse {key}:{values[key].Trim()} from file: {FileName}");
                        }
                    }
                else
                    if (key.ToLower() == "customer")
                        Customer = values[key].Trim();
                else
                    NLogMessages.Warning($"Unknown key - {key}");
            }
        }
    }
}
