-- Mileza I-stem: tabellene som sidene leser, og velgerkodene (ingen side lager velgere)
CREATE TABLE Kommuner (Kid INT PRIMARY KEY, KommuneNavn NVARCHAR(50) NOT NULL);
CREATE TABLE Parti (Pid INT PRIMARY KEY, PartiNavn NVARCHAR(50) NOT NULL);
CREATE TABLE Users (UID NVARCHAR(20) PRIMARY KEY, Kid INT NOT NULL, stemt BIT NOT NULL DEFAULT 0);
CREATE TABLE Stemme (Sid INT IDENTITY(1,1) PRIMARY KEY, Kid INT NOT NULL, Pid INT NOT NULL);

INSERT INTO Kommuner (Kid, KommuneNavn) VALUES (1, 'Oslo'), (2, 'Bergen'), (3, 'Trondheim');
INSERT INTO Parti (Pid, PartiNavn) VALUES (1, 'Arbeiderpartiet'), (2, 'Høyre'), (3, 'Senterpartiet'), (4, 'Venstre');
INSERT INTO Users (UID, Kid) VALUES
    ('OSL1001', 1), ('OSL1002', 1), ('OSL1003', 1), ('OSL1004', 1), ('OSL1005', 1),
    ('BRG2001', 2), ('BRG2002', 2), ('BRG2003', 2), ('BRG2004', 2), ('BRG2005', 2),
    ('TRD3001', 3), ('TRD3002', 3), ('TRD3003', 3), ('TRD3004', 3), ('TRD3005', 3);
